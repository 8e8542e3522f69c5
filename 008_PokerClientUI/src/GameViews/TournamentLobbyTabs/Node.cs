/*
 * Holds one entry of the tournament tree shown in the GUI: a text label plus child nodes, so
 * nested Node objects form the tree.
 */
using System;
using System.Collections.Generic;

namespace PokerClient.UI.GameViews.TournamentLobbyTabs
{
    /// <summary>
    /// トーナメントツリーのGUIに表示するデータ
    /// </summary>
    public class Node
    {
        private List<Node> childNodes;

        private string text;

        public Node()
        {
        }

        public Node(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Creates the list on first read, so callers never get null and can add children directly.
        /// </summary>
        public List<Node> ChildNodes
        {
            get
            {
                if (childNodes == null)
                {
                    childNodes = new List<Node>();
                }
                return childNodes;
            }
        }

        public String Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
