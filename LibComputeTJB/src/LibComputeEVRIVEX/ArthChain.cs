/*
 * Tracks a position in a chain of ArthCell elements during a calculation. PushArth saves Cur on
 * the stack and moves on to Next, while PopArth steps back to the last saved element and keeps the
 * one it left in Next.
 */
namespace LibComputeEVRIVEX
{
    public class ArthChain<TA>
    {
        public TA Result;//计算结果
        LinkStack<ArthCell<TA>> arthStack;//运算元素链容器
        /// <summary>
        /// 记录最粗疏的运算符
        /// </summary>
        public string FinalOp = "";
        /// <summary>
        /// 栈容量
        /// </summary>
        public int StackCount
        {
            get { return arthStack.Count; }
        }
        //当前元素
        public ArthCell<TA> Cur;
        //下一个元素,代表离开当前元素
        public ArthCell<TA> Next;
        public CalcuState St;
        /// <summary>
        /// 指定是否已经弹出元素后再计算
        /// </summary>
        public bool CalAfterPop = false;
        // 构造器
        public ArthChain()
        {
            arthStack = new LinkStack<ArthCell<TA>>();
            CalAfterPop = false;
            FinalOp = "";
        }

        // 记录运算元素
        public void PushArth()
        {
            arthStack.Push(Cur);
            // Next is not cleared, so Cur and Next point to the same element until Next is set
            // again.
            Cur = Next;
        }
        // 弹出堆栈中运算元素
        public void PopArth()
        {
            // On an empty stack nothing changes, so Cur and Next keep their values.
            if (arthStack.Count > 0)
            {
                Next = Cur;
                Cur = arthStack.Pop();
            }
        }
    }
}
