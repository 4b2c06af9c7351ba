// Stand-in for the PagedList library, which NuGet does not serve here: only what the site calls.
using System.Collections.Generic;
using System.Linq;

namespace PagedList
{
    public interface IPagedList<T> : IEnumerable<T>
    {
        int PageNumber { get; }
        bool HasPreviousPage { get; }
        bool HasNextPage { get; }
    }

    public class PagedList<T> : List<T>, IPagedList<T>
    {
        /// <summary>
        /// A page number or size below 1 is not rejected here, unlike PagedList, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public PagedList(IEnumerable<T> source, int pageNumber, int pageSize)
        {
            var all = source.ToList();
            PageNumber = pageNumber;
            AddRange(all.Skip((pageNumber - 1) * pageSize).Take(pageSize));
            HasPreviousPage = pageNumber > 1;
            HasNextPage = pageNumber * pageSize < all.Count;
        }

        public int PageNumber { get; private set; }
        public bool HasPreviousPage { get; private set; }
        public bool HasNextPage { get; private set; }
    }

    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> source, int pageNumber, int pageSize)
        {
            return new PagedList<T>(source, pageNumber, pageSize);
        }
    }
}
