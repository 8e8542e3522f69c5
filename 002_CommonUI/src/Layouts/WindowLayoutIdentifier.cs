/*
 * Names the layout slot that a window uses: an identifier string plus a flag saying whether
 * several windows may share the slot. Equality compares only the identifier text through MatchText
 * and ignores IsShared. Empty marks records freed by RemoveWindow, and Layout looks for it when
 * choosing a slot to reuse.
 */
using System;

using TORRILOR.View;
using TORRILOR.Service;

namespace CommonUI.Layouts
{
    [Serializable]
    public struct WindowLayoutIdentifier : IEquatable<WindowLayoutIdentifier>
    {
        #region Fields (2)
        public string Id;
        /// <summary>
        /// When this is true, Layout.RemoveWindow leaves the record in place instead of emptying
        /// it.
        /// </summary>
        public bool IsShared;

        public static readonly WindowLayoutIdentifier Empty = new WindowLayoutIdentifier(string.Empty, false);
        #endregion Fields

        #region Constructors (2)
        /// <summary>
        /// An identifier of a slot that is not shared.
        /// </summary>
        public WindowLayoutIdentifier(string id) : this(id, false)
        {
        }

        public WindowLayoutIdentifier(string id, bool shared)
        {
            Id = id;
            IsShared = shared;
        }
        #endregion Constructors

        #region Methods (2)
        public bool Equals(WindowLayoutIdentifier other)
        {
            // Only Id is compared, so a shared and an unshared identifier with the same text are
            // equal.
            return TORRILOR.Util.StringUtil.MatchText(Id, other.Id);
        }

        public override string ToString()
        {
            return Id;
        }
        #endregion Methods
    }
}
