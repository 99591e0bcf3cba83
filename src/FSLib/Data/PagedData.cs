/*
 * Holds one page of items along with the paging numbers inherited from PagingInfo, and lets
 * callers enumerate that page directly. Enumeration reads DataList and falls back to an empty
 * sequence when it is null.
 */
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Data;

namespace FSLib.Data
{
    public class PagedData<T>: PagingInfo, IEnumerable<T>
    {
        public PagedData()
            : base()
        { }

        public PagedData(int pageSize, int currentPageIndex) : base(pageSize, currentPageIndex) { }
        /// <summary>
        /// Reorders the arguments into the base constructor's (pageSize, totalCount,
        /// currentPageIndex) order, so PageCount is computed from the given total.
        /// </summary>
        public PagedData(int pageSize, int currentPageIndex, List<T> dataSource, int totalCount):base( pageSize,totalCount, currentPageIndex)
        {
            DataList = dataSource;
        }

        public IList<T> DataList { get; set; }
        public bool HasMoreData { get; set; }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IDataReader OrginalDataReader { get; set; }
        #region IEnumerable<T> Members

        /// <summary>
        /// Yields nothing, rather than throwing, when DataList is null.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            if(DataList!=null)
return DataList.GetEnumerator();
return new List<T>().GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            if (DataList != null)
                return DataList.GetEnumerator();
            return new List<T>().GetEnumerator();
        }

        #endregion
    }

}
