/*
 * Tracks page size, total item count and current page index, and derives the page count and the
 * zero-based offset of the current page. Setting PageSize or TotalCount recomputes PageCount. The
 * index is clamped against PageCount each time it is read, so a later change to TotalCount
 * re-clamps it.
 */
using System;

namespace FSLib.Data
{
    public class PagingInfo
    {
        private int _pageSize;
        private int _totalCount;
        private int _currentPageIndex;
        public int PageSize
        {
            get { return _pageSize; }
            set 
            { 
                _pageSize = value;
                CalcPage();
            }
        }
        public int PageCount { get; set; }
        public int TotalCount
        {
            get { return _totalCount; }
            set
            {
                _totalCount = value;
                CalcPage();
            }
        }
        public int CurrntPageIndex
        {
            get
            {
                // With no page size or no pages, the stored index is returned as is. Otherwise it
                // is held within 1..PageCount, so 5 reads as 3 when PageCount is 3.
                if (PageSize != 0 && PageCount != 0)
                {
                    if (_currentPageIndex >= 1)
                    {
                        if (_currentPageIndex <= PageCount)
                            return _currentPageIndex;
                        else
                            return PageCount;
                    }
                    else
                        return 1;
                }
                else
                    return _currentPageIndex;
            }
            set
            {
                _currentPageIndex = value;
                if (_currentPageIndex < 1)
                    _currentPageIndex = 1;
            }
        }

        /// <summary>
        /// Rounds up so a partial last page counts: 25 items at 10 per page gives ceil(2.5) = 3. A
        /// size of zero or less leaves PageCount unchanged.
        /// </summary>
        private void CalcPage()
        {
            if (_pageSize <= 0)
                return;
            PageCount = (int)Math.Ceiling(TotalCount * 1.0 / PageSize);
        }

        /// <summary>
        /// Page 3 at 10 per page starts at item 20.
        /// </summary>
        public int StartIndex { get { return (CurrntPageIndex - 1) * PageSize; } }

        public PagingInfo() { }

        public PagingInfo(int pageSize, int currentPageIndex)
        {
            PageSize = pageSize;
            CurrntPageIndex = currentPageIndex;
        }

        public PagingInfo(int pageSize, int totalCount, int currentPageIndex)
        {
            PageSize = pageSize;
            TotalCount = totalCount;
            CurrntPageIndex = currentPageIndex;
        }
    }
}
