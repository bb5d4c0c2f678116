/*
 * Keeps a generic last-in-first-out stack as a singly linked chain, each node pointing to the one
 * beneath it. Push and Pop move the top reference and adjust a separate count, and every read
 * checks that count rather than the chain. Siphon walks down from the top to read an item numbered
 * from the bottom, leaving the stack unchanged.
 */
using System;

namespace LibComputeEVRIVEX
{
   public class LinkStack<T>
    {
        private class LinkStackNode
        {
            internal LinkStackNode bottom;
            internal T itemvalue;
        }
        private LinkStackNode current;
      
        private int count;

        public LinkStack()
        {
            count = 0;
            // A value-less base node sits under the first pushed item; the count checks keep it
            // from being returned.
            current = new LinkStackNode();
         
        }

        public int Count
        {
            get
            {
                return count;
            }
        }

        public void Push(T item)
        {
            LinkStackNode tmpNode = new LinkStackNode();
            tmpNode.itemvalue = item;
            tmpNode.bottom = current;
            current = tmpNode;
            count++;
        }

        public T Pop()
        {
            if (count > 0)
            {
                T tmpvalue = current.itemvalue;
                current = current.bottom;
                count--;
                return tmpvalue;
            }
            else
            {
                throw new InvalidOperationException("Pop Error,no bottom element");
            }
        }

        public T Peek()
        {
            if (count > 0)
            {
                return current.itemvalue;
            }
            else
            {
                throw new InvalidOperationException("Pop Error,no bottom element");
            }
        }

        public void Clear()
        {
            count = 0;
            // A fresh base node replaces the whole chain at once.
            current = new LinkStackNode();
            GC.Collect();
        }

        /// <summary>
        /// 从栈底取值 
        /// </summary>
        /// <param name="indexFromBottom">1..Count 从指定序号取值 不会破坏堆栈中的数值</param>
        public T Siphon(int indexFromBottom)
        {
            if(count>0 && indexFromBottom>0 && indexFromBottom<=count)
            {
                int i = count;
                LinkStackNode tempnode = current;
                // With Count 5 and index 2, i falls from 5 to 2 in three steps, landing on the
                // second item pushed.
                while (i>indexFromBottom)
                {
                    tempnode = tempnode.bottom;
                    i--;
                }

                return tempnode.itemvalue;
            }
            else
            {
                throw new InvalidOperationException("Position out of the stack");
            }
        }

     
    }
}
