/*
 * Holds one CharacterView reference; a default value leaves it null.
 */
using Client.View;

namespace Client.Components
{
    public struct EntityHolder
    {
        public CharacterView character;
    }
}
