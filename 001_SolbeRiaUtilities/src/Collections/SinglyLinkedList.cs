/*
 * Implements a list of linked cells in which several lists can share the same trailing cells:
 * Tail, the tail-taking constructors, Without, Insert, RemoveAt and Remove reuse cells instead of
 * copying them. The non-destructive operations copy the leading cells into a reversed chain, then
 * relink that chain in place with DestructiveReverseWithTail, so order is restored without a
 * second copy. DestructiveReverse, DestructiveInsert, DeleteAt, Delete and the Head and indexer
 * setters change cells directly, and other lists sharing those cells see the change. Add puts new
 * items at the front.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SolbeRia.Utilities.Collections
{
    public class SinglyLinkedList<T> : IList<T>, IEnumerable<T>, IEnumerable, IEquatable<SinglyLinkedList<T>>
    {
        /// <summary>
        /// One list node: Car holds the element and Cdr the next node, with null ending the chain.
        /// </summary>
        protected sealed class ConsCell
        {
            public T Car;
            public ConsCell Cdr;

            public ConsCell(T car) : this(car, null) { }

            public ConsCell(T car, ConsCell cdr)
            {
                Car = car;
                Cdr = cdr;
            }
        }

        /// <summary>
        /// Null means the list is empty; every walk starts here and stops at the first null Cdr.
        /// </summary>
        protected ConsCell head;
        /// <summary>
        /// Equality for Without, Delete, Contains, IndexOf, Remove, Equals and GetHashCode all goes
        /// through this comparer.
        /// </summary>
        protected EqualityComparer<T> comparer = EqualityComparer<T>.Default;

        public SinglyLinkedList() { head = null; }

        public SinglyLinkedList(T elt) { head = new ConsCell(elt); }

        /// <summary>
        /// Shares the other list's cells without copying, so in-place changes made through either
        /// list show up in both.
        /// </summary>
        public SinglyLinkedList(SinglyLinkedList<T> tail) { head = tail.head; }

        /// <summary>
        /// Only the new front cell belongs to this list; the rest are the tail list's own cells.
        /// </summary>
        public SinglyLinkedList(T elt, SinglyLinkedList<T> tail) { head = new ConsCell(elt, tail.head); }

        protected SinglyLinkedList(ConsCell cells) { head = cells; }

        /// <summary>
        /// Prepending each element builds the chain backwards, and the reversal puts it back in
        /// enumeration order: {1,2,3} first becomes 3,2,1 and then 1,2,3.
        /// </summary>
        public SinglyLinkedList(IEnumerable<T> elts)
        {
            head = null;
            foreach (T elt in elts)
                head = new ConsCell(elt, head);
            DestructiveReverse();
        }

        public T Head
        {
            // On an empty list head is null, so both accessors throw NullReferenceException; the
            // setter writes into a cell that other lists may share.
            get { return head.Car; }
            set { head.Car = value; }
        }

        public SinglyLinkedList<T> Tail
        {
            // Costs O(1) and shares every cell after the first; throws on an empty list.
            get { return new SinglyLinkedList<T>(head.Cdr); }
        }

        public bool IsEmpty
        {
            get { return head == null; }
        }

        /// <summary>
        /// Builds new cells, so lists sharing the old chain are left as they were.
        /// </summary>
        public void Reverse()
        {
            ConsCell reversed = null;
            for (ConsCell cur = head; cur != null; cur = cur.Cdr)
                reversed = new ConsCell(cur.Car, reversed);
            head = reversed;
        }

        /// <summary>
        /// Relinks each cell to point at the one before it, and the old first cell to point at
        /// tail. For a chain 3→2→1 with tail X, the result is 1→2→3→X. Every internal caller passes
        /// a freshly built chain, so no shared cell is rewritten.
        /// </summary>
        private void DestructiveReverseWithTail(ConsCell tail)
        {
            ConsCell cur, next, prev = tail;
            for (cur = head; cur != null; cur = next)
            {
                next = cur.Cdr;
                cur.Cdr = prev;
                prev = cur;
            }
            head = prev;
        }

        /// <summary>
        /// Unlike Reverse this rewrites the existing cells, so any list sharing them (for example
        /// one made through Tail) gets its chain changed too.
        /// </summary>
        public void DestructiveReverse()
        {
            DestructiveReverseWithTail(null);
        }

        /// <summary>
        /// Removes only the first matching element. Cells before the match are copied, and the
        /// cells after it are shared. For [1,2,3,2] without 2, the result is a new cell 1 linked to
        /// the original cells 3→2. If nothing matches, tail stays null and the whole list is
        /// copied.
        /// </summary>
        public SinglyLinkedList<T> Without(T elt)
        {
            ConsCell newCells = null;
            ConsCell tail = null;
            ConsCell cur;
            for (cur = head; cur != null; cur = cur.Cdr)
            {
                if (comparer.Equals(cur.Car, elt))
                {
                    // Don't copy - remainder of list can be the tail.
                    tail = cur.Cdr;
                    break;
                }
                else
                    newCells = new ConsCell(cur.Car, newCells);
            }
            // now it's [head..cur) in reverse
            SinglyLinkedList<T> newList = new SinglyLinkedList<T>(newCells);
            // Restores the copied prefix's order and hangs the shared remainder after it in the
            // same pass.
            newList.DestructiveReverseWithTail(tail);
            return newList;
        }

        /// <summary>
        /// Copies every element except the last one. An empty list or a one-element list yields an
        /// empty list.
        /// </summary>
        public SinglyLinkedList<T> ButLast()
        {
            ConsCell newCells = null;
            if (head == null) return new SinglyLinkedList<T>();
            ConsCell cur; // Init fails for (head.Cdr) being null.
            for (cur = head; cur.Cdr != null; cur = cur.Cdr)
                newCells = new ConsCell(cur.Car, newCells);
            // now it's [head..cur) in reverse
            SinglyLinkedList<T> newList = new SinglyLinkedList<T>(newCells);
            newList.DestructiveReverse();
            return newList;
        }

        public delegate bool Predicate(T elt);

        /// <summary>
        /// Keeps matching elements in their original order, in new cells; the source list is not
        /// changed.
        /// </summary>
        public SinglyLinkedList<T> Filter(Predicate f)
        {
            ConsCell newCells = null;
            ConsCell cur;
            T elt;
            for (cur = head; cur != null; cur = cur.Cdr)
            {
                elt = cur.Car;
                if (f(elt))
                    newCells = new ConsCell(elt, newCells);
            }
            SinglyLinkedList<T> newList = new SinglyLinkedList<T>(newCells);
            newList.DestructiveReverse();
            return newList;
        }

        public delegate S FoldFunction<S>(S acc, T elt);

        /// <summary>
        /// Folds from front to back: Fold(0, (a, e) =&gt; a + e) on [1,2,3] computes ((0+1)+2)+3 =
        /// 6.
        /// </summary>
        public S Fold<S>(S start, FoldFunction<S> f)
        {
            S acc = start;
            for (ConsCell cur = head; cur != null; cur = cur.Cdr)
                acc = f(acc, cur.Car);
            return acc;
        }

        public delegate S MapFunction<S>(T elt);

        /// <summary>
        /// Add prepends, so the results come out reversed; for [1,2] with x*10 the loop leaves
        /// 20,10, and the reversal turns that into 10,20.
        /// </summary>
        public SinglyLinkedList<S> Map<S>(MapFunction<S> f)
        {
            SinglyLinkedList<S> result = new SinglyLinkedList<S>();
            for (ConsCell cur = head; cur != null; cur = cur.Cdr)
                result.Add(f(cur.Car));
            result.DestructiveReverse();
            return result;
        }

        /// <summary>
        /// Returns default(T) when nothing matches, which can't be told apart from a match whose
        /// value is default(T).
        /// </summary>
        public T Find(Predicate f)
        {
            for (ConsCell cur = head; cur != null; cur = cur.Cdr)
                if (f(cur.Car))
                    return cur.Car;
            return default(T);
        }

        /// <summary>
        /// Scans the whole list before adding, so the cost is O(n); an item that is added goes to
        /// the front.
        /// </summary>
        public bool PushNew(T item)
        {
            if (Contains(item))
                return false;

            Add(item);
            return true;
        }

        /// <summary>
        /// Changes cells in place. Index 0 only prepends and touches no cell. With index equal to
        /// Count the item goes at the end: for [a,b] and index 2, i reaches 2 at b, and b.Cdr gets
        /// the new cell. A negative index never matches ++i, so the walk runs off the end and
        /// throws.
        /// </summary>
        public void DestructiveInsert(int index, T item)
        {
            if (index == 0)
            {
                head = new ConsCell(item, head);
                return;
            }

            ConsCell cur = this.head;
            int i = 0;
            while (true)
            {
                if (cur == null)
                    throw new ArgumentOutOfRangeException("index", index, "Index out of range.");
                if (++i == index)
                {
                    cur.Cdr = new ConsCell(item, cur.Cdr);
                    break;
                }
                cur = cur.Cdr;
            }
        }

        /// <summary>
        /// Unlinks the cell in place, so lists sharing the cell before it lose the element too. For
        /// [a,b,c] and index 2, the loop stops at b and sets b.Cdr from c to null.
        /// </summary>
        public void DeleteAt(int index)
        {
            if (head == null)
                throw new ArgumentOutOfRangeException("index", index, "Index out of range.");
            if (index == 0)
            {
                head = head.Cdr;
                return;
            }

            ConsCell cur = head;
            for (int i = 1; i < index; i++)
            {
                cur = cur.Cdr;
                if (cur == null)
                    throw new ArgumentOutOfRangeException("index", index, "Index out of range.");
            }
            if (cur.Cdr == null)
                throw new ArgumentOutOfRangeException("index", index, "Index out of range.");
            cur.Cdr = cur.Cdr.Cdr;
        }

        /// <summary>
        /// Unlinks the first match in place rather than copying the prefix as Remove does, and
        /// returns false when the list is empty or has no match.
        /// </summary>
        public bool Delete(T item)
        {
            ConsCell prev = null;
            ConsCell cur = this.head;
            if (cur == null)
                return false;
            if (comparer.Equals(this.head.Car, item))
            {
                this.head = this.head.Cdr;
                return true;
            }
            prev = this.head;
            for (cur = this.head.Cdr; cur != null; cur = cur.Cdr)
            {
                if (comparer.Equals(cur.Car, item))
                {
                    prev.Cdr = cur.Cdr;
                    return true;
                }
                prev = cur;
            }
            return false;
        }

        /// <summary>
        /// The enumerator has no modification check: changes made during a loop don't throw, and
        /// the walk follows whatever links exist when it steps.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            ConsCell cur = head;
            while (cur != null)
            {
                yield return cur.Car;
                cur = cur.Cdr;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            for (ConsCell cur = this.head; cur != null; cur = cur.Cdr)
                yield return cur.Car;
        }

        public override bool Equals(object obj)
        {
            // The as cast turns any non-list object, or null, into null, so the typed overload
            // returns false for it.
            return Equals(obj as SinglyLinkedList<T>);
        }

        public override int GetHashCode()
        {
            // XOR of the element hashes does not depend on order, so [1,2] and [2,1] hash alike.
            // Equal pairs cancel out, so [x,x] hashes to 0.
            int hash = 0;
            for (ConsCell cur = head; cur != null; cur = cur.Cdr)
                hash ^= comparer.GetHashCode(cur.Car);
            return hash;
        }

         /// <summary>
         /// Compares element by element and requires equal lengths.
         /// </summary>
         public bool Equals(SinglyLinkedList<T> other)
        {
            if (other == null)
                return false;

            ConsCell thisCell;
            ConsCell otherCell;
            for (thisCell = head, otherCell = other.head; otherCell != null; otherCell = otherCell.Cdr)
            {
                if (thisCell == null)             // this.Count < other.Count
                    return false;  
                // Once both walks reach the same cell, the remaining suffixes are identical. So
                // two lists built on one shared tail compare only their differing prefixes.
                if (thisCell == otherCell)
                    return true;
                if (!comparer.Equals(thisCell.Car, otherCell.Car))
                    return false;
                thisCell = thisCell.Cdr;
            }
            if (thisCell != null)                 // this.Count > other.Count
                return false; 
            return true;
        }

        public int IndexOf(T item)
        {
            int i = 0;
            for (ConsCell cur = head; cur != null; cur = cur.Cdr)
            {
                if (comparer.Equals(cur.Car, item))
                    return i;
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Copies the cells before index and links them, in order, to a new cell whose Cdr is the
        /// original cell at index; the suffix is shared, not changed. Index equal to Count appends;
        /// an index beyond Count throws.
        /// </summary>
        public void Insert(int index, T item)
        {
            ConsCell reversed = null;
            ConsCell cur = head;
            for (int i = 0; i < index; i++)
            {
                if (cur == null)
                    throw new ArgumentOutOfRangeException("index", index,
                        "Index out of range.");
                reversed = new ConsCell(cur.Car, reversed);
                cur = cur.Cdr;
            }
            // now it's [head..cur) in reverse
            head = reversed;
            DestructiveReverseWithTail(new ConsCell(item, cur));
        }

        /// <summary>
        /// Copies the cells before index and shares every cell after the removed one; throws when
        /// index is not less than Count.
        /// </summary>
        public void RemoveAt(int index)
        {
            ConsCell reversed = null;
            ConsCell cur = head;
            for (int i = 0; i < index; i++)
            {
                if (cur == null)
                    throw new ArgumentOutOfRangeException("index", index,
                        "Index out of range.");
                reversed = new ConsCell(cur.Car, reversed);
                cur = cur.Cdr;
            }
            if (cur == null)
                throw new ArgumentOutOfRangeException("index", index, "Index out of range.");
            // now it's [head..cur) in reverse
            head = reversed;
            DestructiveReverseWithTail(cur.Cdr);
        }

        public T this[int index]
        {
            // Walks index cells, so each access costs O(index); a negative index never matches and
            // throws.
            get
            {
                int i = 0;
                for (ConsCell cur = head; cur != null; cur = cur.Cdr)
                    if (i++ == index)
                        return cur.Car;
                throw new ArgumentOutOfRangeException("index", index, "Index out of range.");
            }
            set
            {
                int i = 0;
                for (ConsCell cur = head; cur != null; cur = cur.Cdr)
                    if (i++ == index)
                    {
                        // Writes into the existing cell, which other lists sharing it will see.
                        cur.Car = value;
                        return;
                    }
                throw new ArgumentOutOfRangeException("index", index, "Index out of range.");
            }
        }

        /// <summary>
        /// Prepends, so after Add(x) the item x is this[0], not the last element.
        /// </summary>
        public void Add(T item)
        {
            this.head = new ConsCell(item, head);
        }

        public void Clear()
        {
            // Drops only this list's reference; cells shared with other lists stay linked.
            this.head = null;
        }

        public bool Contains(T item)
        {
            for (ConsCell cur = head; cur != null; cur = cur.Cdr)
                if (comparer.Equals(cur.Car, item))
                    return true;
            return false;
        }

        /// <summary>
        /// Writes in list order without a size check beforehand, so an array that is too short
        /// throws only after the earlier slots have been filled.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            for (ConsCell cur = head; cur != null; cur = cur.Cdr)
                array[arrayIndex++] = cur.Car;
        }

        public int Count
        {
            // Walks the whole chain on each call, so the cost is O(n).
            get
            {
                int count = 0;
                for (ConsCell cur = head; cur != null; cur = cur.Cdr)
                    count++;
                return count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Leaves cells that other lists may share untouched, unlike Delete. It first finds the
        /// first matching cell, then copies the cells before it and links them to that cell's
        /// successor.
        /// </summary>
        public bool Remove(T item)
        {
            ConsCell found = null;
            for (ConsCell cur = head; cur != null; cur = cur.Cdr)
                if (comparer.Equals(cur.Car, item))
                {
                    found = cur;
                    break;
                }
            // found is null iff item not in list
            if (found == null)
                return false;

            ConsCell reversed = null;
            ConsCell cur1 = head;
            while (true)
            {
                if (cur1 == found)
                {
                    head = reversed;
                    DestructiveReverseWithTail(cur1.Cdr);
                    return true;
                }
                else
                {
                    reversed = new ConsCell(cur1.Car, reversed);
                    cur1 = cur1.Cdr;
                    // post: [head..cur1) in reverse
                }
            }
        }
    }
}
