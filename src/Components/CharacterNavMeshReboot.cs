/*
 * Holds no data, so only whether something has it can matter.
 */
namespace Client.Components
{
    public struct CharacterNavMeshReboot
    {
    }
}
