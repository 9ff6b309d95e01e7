using UnityEngine;

namespace Client.Components.Ui.SpecialUnitButton {
    /// <summary>
    /// Asks to show the button; the units it sends fly to flyToPoint.
    /// </summary>
    public struct Show {
        public Vector3[] flyToPoint;
    }

    /// <summary>
    /// The free click is offered until the time given.
    /// </summary>
    public struct WaitClick {
        public float until;
    }

    public struct WaitRv {
    }

    public struct Hide {
    }

    /// <summary>
    /// The button's controls must be shown again for its process type.
    /// </summary>
    public struct UpdateViewActive {
    }

    /// <summary>
    /// The button was pressed by the player.
    /// </summary>
    public struct NeedClick {
    }
}
