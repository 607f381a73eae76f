/*
 * An ObservableCollection that holds one page of items plus paging figures: the zero-based current
 * page, page size, total count and page count. Each constructor clamps the page size to the range
 * 0 to pageSizeMax and the page index to at least 0, rounds the page count up, and then adds the
 * page's items. The IQueryable and IList constructors cut the page out of the full source. The
 * IEnumerable constructor takes a source that already is the page, plus a total supplied by the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Commom.Helper
{
    [Serializable]
    public class PagedList<T> : ObservableCollection<T>
    {
        public PagedList(IQueryable<T> source, int pageIndex, int pageSize, bool getOnlyTotalCount = false, int pageSizeMax = 100)
        {
            //分页规范
            pageSize = pageSize > pageSizeMax ? pageSizeMax : pageSize;
            // The cap is applied first, then the floor: with the default max, a page size of 250
            // becomes 100 and -5 becomes 0. pageIndex has no upper bound, so an index past the
            // last page gives an empty page.
            pageSize = pageSize < 0 ? 0 : pageSize;
            pageIndex = pageIndex < 0 ? 0 : pageIndex;

            //总数
            var count = source.Count();
            this.count = count;
            //总页数
            var pages = pageSize > 0 ? count / pageSize : 0;
            // Rounds the page count up: 25 items at 10 per page give 2 whole pages with a
            // remainder of 5, so pages = 3. A page size of 0 gives 0 pages.
            if (pageSize > 0 && count % pageSize > 0) pages++;
            this.pages = pages;

            this.pageSize = pageSize;
            this.page = pageIndex;

            // With getOnlyTotalCount, only the figures are set. Otherwise the source is queried a
            // second time, with Skip and Take, for the page's items.
            if (getOnlyTotalCount) return;

            //获取当前页数据集
            source.Skip(pageIndex * pageSize).Take(pageSize).ToList().ForEach(x => { this.Add(x); });
        }

        public PagedList(IList<T> source, int pageIndex, int pageSize, int pageSizeMax = 100)
        {
            //分页规范
            pageSize = pageSize > pageSizeMax ? pageSizeMax : pageSize;
            pageSize = pageSize < 0 ? 0 : pageSize;
            pageIndex = pageIndex < 0 ? 0 : pageIndex;

            //总数
            var count = source.Count();
            this.count = count;
            //总页数
            var pages = pageSize > 0 ? count / pageSize : 0;
            if (pageSize > 0 && count % pageSize > 0) pages++;
            this.pages = pages;

            this.pageSize = pageSize;
            this.page = pageIndex;

            //获取当前页数据集
            source.Skip(pageIndex * pageSize).Take(pageSize).ToList().ForEach(x => { this.Add(x); });
        }

        public PagedList(IEnumerable<T> source, int pageIndex, int pageSize, int totalCount, int pageSizeMax = 100)
        {
            //分页规范
            pageSize = pageSize > pageSizeMax ? pageSizeMax : pageSize;
            pageSize = pageSize < 0 ? 0 : pageSize;
            pageIndex = pageIndex < 0 ? 0 : pageIndex;

            //总数
            count = totalCount;
            //总页数
            var pages = pageSize > 0 ? count / pageSize : 0;
            if (pageSize > 0 && count % pageSize > 0) pages++;
            this.pages = pages;

            // There is no Skip or Take in this constructor: every item of source is added, so the
            // caller must pass only the page's items. count comes from totalCount, not from
            // source.
            this.pageSize = pageSize;
            this.page = pageIndex;

            //获取当前页数据集
            source.ToList().ForEach(x => { this.Add(x); });
        }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int page { get; }

        /// <summary>
        /// 页条目数
        /// </summary>
        public int pageSize { get; }

        /// <summary>
        /// 总数
        /// </summary>
        public int count { get; }

        /// <summary>
        /// 总页数
        /// </summary>
        public int pages { get; }

        /// <summary>
        /// 是否有上一页数据
        /// </summary>
        public bool has_previous_page
        {
            get
            {
                return page > 0;
            }
        }

        /// <summary>
        /// 是否有下一页数据
        /// </summary>
        public bool has_next_page
        {
            get
            {
                // Pages are zero-based. With pages = 3, page 1 has a next page (2 < 3) and page 2
                // does not (3 < 3 is false).
                return page + 1 < pages;
            }
        }

        /// <summary>
        /// Extra data for the caller; this class never reads or sets it.
        /// </summary>
        public object ext_data { get; set; }
    }
}
