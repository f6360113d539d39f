// Stand-in for DisruptorUnity3d's RingBuffer<T>: a fixed-capacity queue for one enqueuing and one dequeuing thread.
using System;
using System.Threading;

namespace DisruptorUnity3d
{
    public class RingBuffer<T>
    {
        private readonly T[] _entries;
        // Only the consumer moves _head and only the producer moves _tail.
        private long _head;
        private long _tail;

        public RingBuffer(int capacity)
        {
            _entries = new T[capacity];
        }

        public int Count
        {
            get { return (int)(Volatile.Read(ref _tail) - Volatile.Read(ref _head)); }
        }

        public void Enqueue(T item)
        {
            long tail = Volatile.Read(ref _tail);
            if (tail - Volatile.Read(ref _head) >= _entries.Length)
            {
                // Throws when full; DisruptorUnity3d's Enqueue spins until a slot frees.
                throw new InvalidOperationException("RingBuffer is full");
            }
            _entries[tail % _entries.Length] = item;
            Volatile.Write(ref _tail, tail + 1);
        }

        public T Dequeue()
        {
            long head = Volatile.Read(ref _head);
            if (head >= Volatile.Read(ref _tail))
            {
                // Throws when empty; DisruptorUnity3d's Dequeue spins until an item arrives.
                throw new InvalidOperationException("RingBuffer is empty");
            }
            int index = (int)(head % _entries.Length);
            T item = _entries[index];
            _entries[index] = default(T);
            Volatile.Write(ref _head, head + 1);
            return item;
        }
    }
}
