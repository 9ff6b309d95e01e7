/*
 * Enum of two character AI kinds, Attacking and Bard.
 */
namespace Client.View
{
    public enum CharacterAiType
    {
        Attacking,
        Bard
    }
}
