using Client.View;

namespace Client.Components
{
    
    public struct Character
    {
        public CharacterView view;
        /// <summary>
        /// teamId defaults to 0, so characters left unset all share team 0.
        /// </summary>
        public int teamId;
        public int damage;
    }
}
