using System.Collections.Generic;

namespace Client
{
    /// <summary>
    /// Counts kept by id: Set names an id and its count, Try stores it unless that id has one.
    /// </summary>
    public sealed class CountById
    {
        private readonly Dictionary<int, int> _counts = new Dictionary<int, int>();
        private int _id;
        private int _count;

        public CountById Set(int id, int count)
        {
            _id = id;
            _count = count;
            return this;
        }

        public bool Try()
        {
            return _counts.TryAdd(_id, _count);
        }
    }
}
