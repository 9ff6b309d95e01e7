/*
 * Tells which kind an eye area is: Attack or Search.
 */
namespace Client
{
    public enum EyeAreaType
    {
        Attack,
        Search
    }
}
