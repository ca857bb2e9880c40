/*
 * Keeps data as 256-byte pages, each 0xFF until written, in a singly linked list sorted by
 * ascending page address. AddDataToList writes a run of bytes at an offset inside a page, spilling
 * any excess into the next page, and merges into existing pages by bitwise AND. Writes at or past
 * the tail are appended directly, while earlier addresses go through Locate, which finds the page
 * or inserts it in order. RomoveBlankData later drops pages still all 0xFF.
 */
namespace ProgramDown.ClassBase
{
    /// <summary>
    /// 256字节的数据页
    /// </summary>
    public class Node
    {
        private int address;
        private byte[] data;
        private Node next;

        public Node(int Address)
        {
            address = Address;
            // Every byte starts at 255, so an untouched page counts as blank in RomoveBlankData,
            // and ANDing Data into it gives Data itself.
            data = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                data[i] = 255;
            }
            next = null;
        }

        public Node(int Address, Node Next)
        {
            address = Address;
            data = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                data[i] = 255;
            }
            next = Next;
        }

        public int Address
        {
            get { return address; }
            set { address = value; }
        }

        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }

        public Node Next
        {
            get { return next; }
            set { next = value; }
        }
    }

    /// <summary>
    /// 按页地址排序的数据页链表
    /// </summary>
    public class LinkList
    {
        private Node head;
        /// <summary>
        /// Last page in address order; AddDataToList appends through it without walking the list.
        /// </summary>
        private Node tail;

        public LinkList()
        {
            head = null;
            tail = null;
        }

        public Node Head
        {
            get { return head; }
            set { head = value; }
        }

        /// <summary>
        /// Only head is cleared; tail keeps its old node, but the next AddDataToList sees head ==
        /// null and reassigns it.
        /// </summary>
        public void Clear()
        {
            head = null;
        }

        /// <summary>
        /// 查找指定地址的页，不存在时按顺序插入新页
        /// </summary>
        public Node Locate(int Address)
        {
            // Needs a non-empty list with a page above Address after head; AddDataToList calls
            // this only when Address is below tail.Address, so current.Next is never null while
            // scanning.
            Node current = head;
            if (current.Address > Address)
            {
                head = new Node(Address);
                head.Next = current;
                return head;
            }
            // Stops on the matching page or on the last page below Address; with pages 2 and 5,
            // Locate(3) stops at 2 and inserts page 3 between them.
            while (current.Address != Address && current.Next.Address <= Address)
            {
                current = current.Next;
            }
            if (current.Address != Address)
            {
                Node newNode = new Node(Address, current.Next);
                current.Next = newNode;
                current = current.Next;
            }
            return current;
        }

        public void AddDataToList(byte[] Data, int Address, int Pos, int Length)
        {
            // Pos is the offset inside page Address; the Pos + Length - 256 bytes that do not fit
            // go to page Address + 1 from offset 0, e.g. Pos 250 and Length 10 put 6 bytes here
            // and 4 in the next page.
            if (Pos > 255)
            {
                return;
            }
            byte[] page;

            if (head == null)
            {
                head = new Node(Address);
                page = head.Data;
                if (Pos + Length <= 256)
                {
                    for (int i = 0; i < Length; i++)
                    {
                        page[Pos + i] = Data[i];
                    }
                    tail = head;
                    return;
                }
                for (int i = 0; i < 256 - Pos; i++)
                {
                    page[Pos + i] = Data[i];
                }
                head.Next = new Node(Address + 1);
                page = head.Next.Data;
                for (int i = 0; i < Pos + Length - 256; i++)
                {
                    page[i] = Data[256 - Pos + i];
                }
                tail = head.Next;
                return;
            }

            // A repeated write to the tail page ANDs with what is there, so overlapping writes
            // only clear bits; the spill page is new, so it is assigned directly.
            if (tail.Address == Address)
            {
                page = tail.Data;
                if (Pos + Length <= 256)
                {
                    for (int i = 0; i < Length; i++)
                    {
                        page[Pos + i] &= Data[i];
                    }
                    return;
                }
                for (int i = 0; i < 256 - Pos; i++)
                {
                    page[Pos + i] &= Data[i];
                }
                tail.Next = new Node(Address + 1);
                tail = tail.Next;
                page = tail.Data;
                for (int i = 0; i < Pos + Length - 256; i++)
                {
                    page[i] = Data[256 - Pos + i];
                }
                return;
            }

            if (tail.Address < Address)
            {
                tail.Next = new Node(Address);
                tail = tail.Next;
                page = tail.Data;
                if (Pos + Length <= 256)
                {
                    for (int i = 0; i < Length; i++)
                    {
                        page[Pos + i] = Data[i];
                    }
                    return;
                }
                for (int i = 0; i < 256 - Pos; i++)
                {
                    page[Pos + i] = Data[i];
                }
                tail.Next = new Node(Address + 1);
                tail = tail.Next;
                page = tail.Data;
                for (int i = 0; i < Pos + Length - 256; i++)
                {
                    page[i] = Data[256 - Pos + i];
                }
                return;
            }

            // Address is below tail.Address here, so the returned page always has a successor.
            Node node = Locate(Address);
            page = node.Data;
            if (Pos + Length <= 256)
            {
                for (int i = 0; i < Length; i++)
                {
                    page[Pos + i] &= Data[i];
                }
                return;
            }
            for (int i = 0; i < 256 - Pos; i++)
            {
                page[Pos + i] &= Data[i];
            }
            // Inserts page Address + 1 only if missing; the spill then ANDs into an existing page
            // or a fresh 0xFF page, where AND equals a plain copy.
            if (node.Next.Address != Address + 1)
            {
                node.Next = new Node(Address + 1, node.Next);
            }
            page = node.Next.Data;
            for (int i = 0; i < Pos + Length - 256; i++)
            {
                page[i] &= Data[256 - Pos + i];
            }
        }

        /// <summary>
        /// 删除全为0xFF的空白页（首页除外）
        /// </summary>
        public void RomoveBlankData()
        {
            if (head == null)
            {
                return;
            }
            bool isBlank;
            byte[] page;
            Node current = head;
            // Tests current.Next, so the head is never removed; after an unlink current stays put,
            // so a run of blank pages goes one by one, and the loop ends on the last kept page,
            // the new tail.
            while (current.Next != null)
            {
                isBlank = true;
                page = current.Next.Data;
                for (int i = 0; i < 256; i++)
                {
                    if (page[i] != 255)
                    {
                        isBlank = false;
                        break;
                    }
                }
                if (!isBlank)
                {
                    current = current.Next;
                }
                else
                {
                    current.Next = current.Next.Next;
                }
            }
            tail = current;
        }

        public ushort GetListLength()
        {
            // Counts into a ushort, which wraps to 0 after 65535 pages in the default unchecked
            // context.
            ushort count = 0;
            for (Node node = head; node != null; node = node.Next)
            {
                count++;
            }
            return count;
        }
    }
}
