/*
 * Find and Select over a TreeNodeCollection look only at the nodes directly in it, not at their
 * children. Both work in index order and return new lists, and an empty collection gives an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public static class TreeNodeCollectionExtension
    {
        public static List<TreeNode> Find(this TreeNodeCollection nodes, Func<TreeNode, bool> matchFunc)
        {
            List<TreeNode> list = new List<TreeNode>();
            for (int i = 0; i < nodes.Count; i++)
            {
                if (matchFunc(nodes[i]))
                {
                    list.Add(nodes[i]);
                }
            }
            return list;
        }
        public static List<TResult> Select<TResult>(this TreeNodeCollection nodes, Func<TreeNode, TResult> selector)
        {
            List<TResult> list = new List<TResult>();
            for (int i = 0; i < nodes.Count; i++)
            {
                list.Add(selector(nodes[i]));
            }
            return list;
        }
    }
}
