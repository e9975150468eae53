/*
 * A doubly linked list whose nodes expose their item as a public field, so a value-type element
 * can be edited in place through its node. Each node records its owning list; Remove(node) ignores
 * any node owned by another list or by none, and Remove and Clear reset a node's links and owner.
 * AddFirst and AddAfter delegate to AddLast or AddBefore, so the head, tail and count are updated
 * in only those two places. The enumerator reads the next link before yielding, so removing the
 * current node inside a foreach does not cut the loop short.
 */
using System.Collections;
using System.Collections.Generic;

namespace PrivoNia
{
    /// <summary>
    /// 双向链表的结点；item 为字段，结构体值可直接修改其成员
    /// </summary>
    public class TLinkedListNode<T>
    {
        /// <summary>
        /// Because item is a field, node.item.x = 1 changes the stored struct, while reading Value
        /// returns a copy for value types.
        /// </summary>
        public T item;
        /// <summary>
        /// Set by AddLast and AddBefore and cleared by Remove and Clear; Remove uses it to reject
        /// nodes that are not in this list.
        /// </summary>
        internal TLinkedList<T> m_pList;
        internal TLinkedListNode<T> m_pNext;
        internal TLinkedListNode<T> m_pPrev;

        public TLinkedListNode(T value) { item = value; }

        public T Value { get { return item; } set { item = value; } }

        public TLinkedListNode<T> Next { get { return m_pNext; } }

        public TLinkedListNode<T> Previous { get { return m_pPrev; } }

        public TLinkedList<T> List { get { return m_pList; } }
    }

    /// <summary>
    /// 双向链表
    /// </summary>
    public class TLinkedList<T> : ICollection<T>
    {
        private TLinkedListNode<T> m_pFirst;
        private TLinkedListNode<T> m_pLast;
        private int m_nCount;

        public TLinkedListNode<T> First { get { return m_pFirst; } }

        public TLinkedListNode<T> Last { get { return m_pLast; } }

        public int Count { get { return m_nCount; } }

        public TLinkedListNode<T> AddLast(T value)
        {
            TLinkedListNode<T> node = new TLinkedListNode<T>(value);
            AddLast(node);
            return node;
        }

        /// <summary>
        /// The node becomes the new tail, and on an empty list it is also the head.
        /// </summary>
        public void AddLast(TLinkedListNode<T> node)
        {
            node.m_pList = this;
            node.m_pPrev = m_pLast;
            node.m_pNext = null;
            if (m_pLast != null) m_pLast.m_pNext = node;
            else m_pFirst = node;
            m_pLast = node;
            m_nCount++;
        }

        public TLinkedListNode<T> AddFirst(T value)
        {
            TLinkedListNode<T> node = new TLinkedListNode<T>(value);
            // AddBefore needs an existing node, so an empty list goes through AddLast, which sets
            // both head and tail.
            if (m_pFirst == null) AddLast(node);
            else AddBefore(m_pFirst, node);
            return node;
        }

        public TLinkedListNode<T> AddBefore(TLinkedListNode<T> node, T value)
        {
            TLinkedListNode<T> newNode = new TLinkedListNode<T>(value);
            AddBefore(node, newNode);
            return newNode;
        }

        /// <summary>
        /// node must already be in this list. Its predecessor, or the head pointer when there is
        /// none, is relinked to newNode.
        /// </summary>
        public void AddBefore(TLinkedListNode<T> node, TLinkedListNode<T> newNode)
        {
            newNode.m_pList = this;
            newNode.m_pNext = node;
            newNode.m_pPrev = node.m_pPrev;
            if (node.m_pPrev != null) node.m_pPrev.m_pNext = newNode;
            else m_pFirst = newNode;
            node.m_pPrev = newNode;
            m_nCount++;
        }

        public TLinkedListNode<T> AddAfter(TLinkedListNode<T> node, T value)
        {
            TLinkedListNode<T> newNode = new TLinkedListNode<T>(value);
            // At the tail AddLast is used; otherwise inserting before the successor equals
            // inserting after node.
            if (node.m_pNext == null) AddLast(newNode);
            else AddBefore(node.m_pNext, newNode);
            return newNode;
        }

        public TLinkedListNode<T> Find(T value)
        {
            // The default comparer also handles null items. The scan starts at the head, so with
            // duplicates only the earliest match is returned.
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (TLinkedListNode<T> node = m_pFirst; node != null; node = node.m_pNext)
            {
                if (comparer.Equals(node.item, value)) return node;
            }
            return null;
        }

        public bool Contains(T value) { return Find(value) != null; }

        public int IndexOf(T value)
        {
            int i = 0;
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            // i advances with the node, so the result is the zero-based position of the first
            // match, or -1 when there is none.
            for (TLinkedListNode<T> node = m_pFirst; node != null; node = node.m_pNext, i++)
            {
                if (comparer.Equals(node.item, value)) return i;
            }
            return -1;
        }

        void ICollection<T>.Add(T value) { AddLast(value); }

        bool ICollection<T>.IsReadOnly { get { return false; } }

        public void CopyTo(T[] array, int index)
        {
            // The array needs room for Count items from index onward; otherwise the array's own
            // bounds check throws partway through.
            for (TLinkedListNode<T> node = m_pFirst; node != null; node = node.m_pNext) array[index++] = node.item;
        }

        public bool Remove(T value)
        {
            // Only the first equal item is removed.
            TLinkedListNode<T> node = Find(value);
            if (node == null) return false;
            Remove(node);
            return true;
        }

        public void Remove(TLinkedListNode<T> node)
        {
            // Skipping foreign or already-removed nodes keeps m_nCount equal to the real length.
            if (node == null || node.m_pList != this) return;
            if (node.m_pPrev != null) node.m_pPrev.m_pNext = node.m_pNext;
            else m_pFirst = node.m_pNext;
            if (node.m_pNext != null) node.m_pNext.m_pPrev = node.m_pPrev;
            else m_pLast = node.m_pPrev;
            // A fully detached node can be re-added later with AddLast or AddBefore.
            node.m_pList = null;
            node.m_pNext = node.m_pPrev = null;
            m_nCount--;
        }

        public void Clear()
        {
            // Every node is detached, so nodes still held elsewhere no longer report this list or
            // their old neighbours.
            TLinkedListNode<T> node = m_pFirst;
            while (node != null)
            {
                TLinkedListNode<T> next = node.m_pNext;
                node.m_pList = null;
                node.m_pNext = node.m_pPrev = null;
                node = next;
            }
            m_pFirst = m_pLast = null;
            m_nCount = 0;
        }

        public IEnumerator<T> GetEnumerator()
        {
            TLinkedListNode<T> node = m_pFirst;
            while (node != null)
            {
                // The successor is captured before yielding, so the caller may Remove the current
                // node without losing its place.
                TLinkedListNode<T> next = node.m_pNext;
                yield return node.item;
                node = next;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
