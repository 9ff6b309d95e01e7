namespace Client.Components.Ui.Animator
{
    /// <summary>
    /// Asks the view's animator to play the named animation.
    /// </summary>
    public struct Play
    {
        public string animName;
    }
}
