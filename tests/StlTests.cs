/*
 * Checks the viewer's native string algorithms (find, sort, adjacent find and unique copy) against
 * plain .NET results, using string arrays built in native memory. Make, Read and Free frame each
 * test. Strings are constructed in place in a raw block and read back as .NET strings. They are
 * then destroyed before the block is returned with the same byte count it was allocated with.
 */
using System;
using System.Linq;
using Xunit;

namespace Viewer.Tests
{
    /// <summary>The viewer's string search, sort and unique paths, run over strings built by the STL stand-in.</summary>
    public unsafe class StlTests
    {
        static _STL.basic_string* Make(string[] values)
        {
            var p = (_STL.basic_string*)Module.Allocate((uint)(values.Length * 12));
            for (int i = 0; i < values.Length; i++) Module.StringConstruct(p + i, values[i]);
            return p;
        }

        static string[] Read(_STL.basic_string* first, _STL.basic_string* last)
        {
            // The element count is the pointer difference, so Read(p, p) gives an empty array.
            var result = new string[last - first];
            for (int i = 0; i < result.Length; i++) result[i] = new string(Module.StringData(first + i));
            return result;
        }

        static void Free(_STL.basic_string* p, int n)
        {
            Module.DestroyStringRange(p, p + n);
            Module.Deallocate(p, (uint)(n * 12));
        }

        [Fact]
        public void FindStringFindsEverySlotAndReturnsLastWhenMissing()
        {
            // 11 elements: two unrolled groups of four and a remainder of three. Neighbours share
            // a length, so the size test alone cannot match.
            var values = new[] { "abc", "abd", "abe", "abf", "xy", "xz", "", "x", "long name", "long namf", "q" };
            var p = Make(values);
            for (int i = 0; i < values.Length; i++)
            {
                // Each key is a separate copy, so a match must come from comparing contents, not
                // addresses. In the shorter range, i = 6 starts at 4 and holds three strings with
                // the key last, while i = 8 holds only the key.
                var key = Make(new[] { values[i] });
                Assert.True(p + i == Module.FindString(p, p + values.Length, key, null), "index " + i);
                // A shorter range ending just past the element puts it in each remainder slot.
                Assert.True(p + i == Module.FindString(p + i / 4 * 4, p + i + 1, key, null), "remainder " + i);
                Free(key, 1);
            }
            var missing = Make(new[] { "ab" });
            // A missing key returns last, and an empty range returns its start, which is also its
            // end.
            Assert.True(p + values.Length == Module.FindString(p, p + values.Length, missing, null));
            Assert.True(p == Module.FindString(p, p, missing, null));
            Free(missing, 1);
            Free(p, values.Length);
        }

        [Fact]
        public void SortOrdersLikeCompareOrdinal()
        {
            const int count = 300;
            // Seeded so that failures repeat; strings of zero to four letters from a to d give
            // many duplicates, empty strings and prefixes of one another.
            var random = new Random(count);
            var values = Enumerable.Range(0, count)
                .Select(_ => new string(Enumerable.Range(0, random.Next(0, 5)).Select(__ => (char)('a' + random.Next(0, 4))).ToArray()))
                .ToArray();
            var p = Make(values);
            Module.StringSort(p, p + count);
            var expected = values.ToArray();
            // CompareOrdinal orders by char code and puts a shorter prefix first, the order
            // StringSort must match.
            Array.Sort(expected, string.CompareOrdinal);
            Assert.Equal(expected, Read(p, p + count));
            Free(p, count);
        }

        [Fact]
        public void AdjacentFindAndUniqueCopy()
        {
            var values = new[] { "a", "b", "bb", "bb", "bb", "c", "d", "d" };
            var p = Make(values);
            // The first equal neighbours are the two bb at indices 2 and 3, so both forms return p
            // + 2, the first of the pair.
            Assert.True(p + 2 == Module.StringAdjacentFindPred(p, p + values.Length, default(_STL.StringEqualToFunctor)));
            Assert.True(p + 2 == Module.StringAdjacentFind(p, p + values.Length));
            // The first three strings hold no equal neighbours, so the result is the range end.
            Assert.True(p + 3 == Module.StringAdjacentFindPred(p, p + 3, default(_STL.StringEqualToFunctor)));

            var output = (_STL.basic_string*)Module.Allocate((uint)(values.Length * 12));
            // Each run of equal neighbours collapses to one string, so eight inputs give five
            // outputs, and the returned end marks how far the output was constructed.
            var end = Module.StringUniqueCopy(p, p + values.Length, output, default(_STL.StringEqualToFunctor), null);
            Assert.Equal(new[] { "a", "b", "bb", "c", "d" }, Read(output, end));
            Module.DestroyStringRange(output, end);
            Module.Deallocate(output, (uint)(values.Length * 12));
            Free(p, values.Length);
        }
    }
}
