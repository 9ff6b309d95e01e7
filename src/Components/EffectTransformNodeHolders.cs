namespace Client.Components
{
    /// <summary>
    /// texts[i] names transforms[i]; CharacterTopFx nodes are matched to them by index or by key.
    /// </summary>
    public struct EffectTransformNodeHolders
    {
        public string[] texts;
        public EffectTransformNode[] transforms;
    }
}
