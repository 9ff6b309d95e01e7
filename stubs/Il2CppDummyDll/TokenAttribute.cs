// Stand-in for Il2CppDummyDll's TokenAttribute (the metadata tag left on decompiled IL2CPP types): holds the token only.
using System;

namespace Il2CppDummyDll
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class TokenAttribute : Attribute
    {
        public string Token;

        public TokenAttribute()
        {
        }
    }
}
