/*
 * Implements IORMTransaction with members that do nothing: Manager returns null and every Add,
 * Delete, Update, Refresh, End and Dispose call ignores its arguments. Code that needs a
 * transaction object can use it and nothing is recorded.
 */
using System.Collections.Generic;

namespace TORRILOR.Model.ORM
{
    public sealed class FakeORMTransaction : IORMTransaction
    {
        #region IORMTransaction Members

        public ORMManager Manager { get { return null; } }

        public void Add(IORMEnabled obj)
        {
        }

        public void Delete(string objectId)
        {
        }
        public void Delete(IORMEnabled obj)
        {
        }
        public void Delete(string parentObjectId, List<string> deleteList, ORMManager.DeleteMode mode)
        {
        }

        public void Update(string objectId, ORMValueTable values)
        {
        }
        public void Update(IORMEnabled obj, ORMValueTable values)
        {
        }

        public void Refresh(IORMEnabled obj) { }
        public void End() { }

        #endregion
        public void Dispose() { }
    }
}
