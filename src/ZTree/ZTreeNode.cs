/*
 * A general tree in which each node holds an arbitrary Data object, a parent link and an ordered
 * list of children. Each node also gets a numeric ID from a static counter that all nodes share.
 * AddNode builds a child linked to its parent and appends it, so IDs rise in creation order.
 * Lookup by ID searches depth-first through descendants only, while enumeration yields just the
 * direct children, so callers recurse to reach deeper levels.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace ZTree
{
    public class ZTreeNode : IEnumerable
    {
        public class ZTreeNodeEnum : IEnumerator
        {
            /// <summary>
            /// Starts before the first child, so the first MoveNext lands on index 0.
            /// </summary>
            private int nIndex;
            private ZTreeNode collection;
            public ZTreeNodeEnum(ZTreeNode coll)
            {
                collection = coll;
                nIndex = -1;
            }

            public void Reset()
            {
                nIndex = -1;
            }

            public bool MoveNext()
            {
                nIndex++;
                // Compares against the child count at each call rather than a snapshot taken when
                // enumeration began.
                return (nIndex < collection.children.Count);
            }

            public object Current
            {
                get
                {
                    return (collection.children[nIndex]);
                }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }
        }


        /// <summary>
        /// Shared by every instance, so IDs are unique across all trees in the process, not within
        /// one tree.
        /// </summary>
        protected static long currentID = 0;
        public object Data;
        protected long m_ID;
        protected ZTreeNode parent;
        protected ArrayList children;

        public ZTreeNode(ZTreeNode iParent, object iData)
        {
            m_ID = currentID;
            currentID++;
            parent = iParent;
            Data = iData;
            children = new ArrayList();
        }

        public long ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Pre-order, depth-first search of descendants only: this node's own ID is never compared,
        /// so asking the root for its own ID returns null. Returns the first match, or null when
        /// the ID is absent; a subtree that yields null lets the loop go on to the next sibling.
        /// </summary>
        public ZTreeNode getItemFromID(long ID)
        {
            ZTreeNode result = null;

            foreach (ZTreeNode itrNode in children)
            {
                if (ID == itrNode.ID) // found
                {
                    result = itrNode;
                    break;
                }
                else
                {
                    if (itrNode.HasChildren()) // has children
                    {
                        result = itrNode.getItemFromID(ID);
                        if (result != null) // item found
                            break;
                    }
                }
            }
            return result;
        }

        public int GetChildrenCount()
        {
            return (children.Count);
        }

        public ZTreeNode AddNode(object iData)
        {
            ZTreeNode node = new ZTreeNode(this, iData);
            children.Add(node);
            
            return node;
        }

        /// <summary>
        /// Clears theNode's subtree deepest first, then detaches theNode from this node's children.
        /// If theNode is not a direct child, its subtree is still emptied, but ArrayList.Remove
        /// leaves this list unchanged.
        /// </summary>
        public void RemoveNode(ZTreeNode theNode)
        {
            if (theNode.GetChildrenCount() > 0) // if the node has children always destroy them first
            {
                // Iterates over a copy, since each recursive RemoveNode changes theNode.children
                // while the loop runs.
                foreach (ZTreeNode node in new ArrayList(theNode.children))
                {
                    theNode.RemoveNode(node);
                }
            }
            children.Remove(theNode);
        }

        /// <summary>
        /// Counts parent links up to the root: the root is 0, its children 1, grandchildren 2.
        /// </summary>
        public int GetLevel()
        {
            if (parent == null)
                return (0);
            else
                return (parent.GetLevel() + 1);
        }

        public bool HasChildren()
        {
            return (children.Count > 0);
        }

        /// <summary>
        /// The typed overload lets foreach use ZTreeNodeEnum directly; it yields direct children
        /// only.
        /// </summary>
        public ZTreeNodeEnum GetEnumerator() // Non-Interface implementation
        {
            return (new ZTreeNodeEnum(this));
        }

        IEnumerator IEnumerable.GetEnumerator() // From IEnumerable
        {
            return (GetEnumerator());
        }
    }
}
