/*
 * Turns a 0 to 1 fill into a whole percent and raises a dirty flag only when that percent changes.
 * The caller refreshes its text only then and must clear the flag itself.
 */
namespace Client.View.Ui.WinScreen
{
    public sealed class ProgressBarTextCache
    {
        private int _value;
        private bool _needApplyChanges;
        
        public int value => _value;
        
        public bool needApplyChanges => _needApplyChanges;
        
        public void ResetValue()
        {
            // Non-negative input never yields -1, so the next SetAmount always marks a change.
            _value = -1;
        }

        public void SetAmount(float value)
        {
            value = value * 100f;
            // The cast truncates toward zero: 0.456 becomes 45.6, then 45.
            var newValue = (int)value;
            if (_value != newValue)
            {
                _value = newValue;
                _needApplyChanges = true;
            }
        }

        public void ResetApplyChanges()
        {
            _needApplyChanges = false;
        }
    }
}
