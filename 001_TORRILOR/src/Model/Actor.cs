/*
 * Base for model objects owned by one Zone: the constructor asserts a non-null owner, and
 * LogChannel is read through that owner.
 */
using TORRILOR.Util;


namespace TORRILOR.Model
{
    public class Actor : BindableObject
    {
        private readonly Zone m_Owner;

        public Actor(Zone owner)
        {
            DebugUtil.AssertNotNull(owner);

            m_Owner = owner;
        }

        public Zone Owner { get { return m_Owner; } }

        internal virtual void Update()
        {
        }

        protected LogChannel LogChannel { get { return Owner.LogChannel; } }
    }
}
