/*
 * Win screen view that fills the reward labels, switches between two state objects and animates a
 * progress bar between two task values. BarProcess lerps over 0.7 seconds and divides by
 * UIManager's task total to get a fill. SetProgressBarAmount writes the fill and the percent label
 * only when the cached whole percent changes. The cache is reset on each enable, so the first
 * value shown after reopening is always written.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Client.View.Ui.WinScreen
{
    public sealed class WinScreen : MonoBehaviour
    {
        public TextMeshProUGUI[] rewardsLabel;
        public Transform[] rewardsPoint;
        public GameObject buttonObject;

        [Space]
        public GameObject state1;
        public GameObject state2;

        [Space]
        [SerializeField] private Image _bar1Image;
        [SerializeField] private Image _bar1BgImage;
        [SerializeField] private Image _bar2Image;
        [SerializeField] private TextMeshProUGUI _barPercentLabel;
        [SerializeField] private TextMeshProUGUI _unitLabel;

        private ProgressBarTextCache _progressBarTextCache;
        
        private void Awake()
        {
            _progressBarTextCache = new ProgressBarTextCache();
        }
        
        private void OnEnable()
        {
            _progressBarTextCache.ResetValue();
        }

        public Sprite unitSprite
        {
            set { _bar1Image.sprite = value; }
        }
        
        public Sprite unitSpriteBackground
        {
            set { _bar1BgImage.sprite = value; }
        }

        public string unitLabelText
        {
            set { _unitLabel.text = value; }
        }
        
        public void SetState(int id)
        {
            // Skips only when both state objects are unset.
            if (state1 == null && state2 == null) return;

            // 0 shows state1; any other id shows state2.
            if (id == 0)
            {
                state1.gameObject.SetActive(true);
                state2.gameObject.SetActive(false);
            }
            else
            {
                state1.gameObject.SetActive(false);
                state2.gameObject.SetActive(true);
            }
        }

        public Transform GetRewardPoint(int id)
        {
            return rewardsPoint[id];
        }

        public void SetRewardText(string v)
        {
            // Both labels get the same text, so the array needs at least two entries.
            rewardsLabel[0].text = v;
            rewardsLabel[1].text = v;
        }

        /// <summary>
        /// Lets the editor's context menu run the animation from the task's previous value to its
        /// current one.
        /// </summary>
        [ContextMenu("Bar Process Start")]
        public void BarProcessStart()
        {
            BarProcessStart(UIManager.Instance.task.beforeCurrent, UIManager.Instance.task.current);
        }

        public void BarProcessStart(float startValue, float endValue)
        {
            StartCoroutine(BarProcess(startValue, endValue));
        }

        private IEnumerator BarProcess(float startValue, float endValue)
        {
            // A start at or past the total fills the bar fully without animating.
            if (startValue >= UIManager.Instance.task.total)
            {
                SetProgressBarAmount(1f);
                yield break;
            }
            else if (startValue > endValue)
            {
                // When the start is above the end, the bar runs up to the total instead, so it
                // never moves backward; with a total of 10, going from 7 to 3 animates from 7 to
                // 10.
                endValue = UIManager.Instance.task.total;
            }

            var barDuration = 0.7f;
            var elapsedTime = 0f;

            while (elapsedTime < barDuration)
            {
                elapsedTime += Time.deltaTime;
                // Lerp clamps t, so an elapsed time past 0.7 on the last frame still gives
                // endValue.
                var value = Mathf.Lerp(startValue, endValue, elapsedTime / barDuration);
                SetProgressBarAmount(value / UIManager.Instance.task.total);
                yield return null;
            }

            // Repeats the end value after the loop; the cache makes this a no-op when the percent
            // already matches.
            SetProgressBarAmount(endValue / UIManager.Instance.task.total);
        }
        
        private void SetProgressBarAmount(float value)
        {
            // The fill is written only when the whole percent changes, so movements within one
            // percent never reach the image.
            _progressBarTextCache.SetAmount(value);
            if (_progressBarTextCache.needApplyChanges)
            {
                _bar2Image.fillAmount = value;
                _barPercentLabel.text = _progressBarTextCache.value.ToString();
                _progressBarTextCache.ResetApplyChanges();
            }
        }
    }
}
