/*
 * Checks QuestionClass's conversions between answer numbers and letters, and its two pickers of
 * index ranges.
 */
using System.Linq;
using Xunit;

namespace Prep.Tests
{
    public class QuestionClassTests
    {
        [Fact]
        public void AnswerLettersMapBothWays()
        {
            Assert.Equal("ABCDE", string.Concat(Enumerable.Range(1, 5).Select(QuestionClass.AnswerInt2Letter)));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, "ABCDE".Select(c => QuestionClass.AnswerLetter2Int(c.ToString())));
            // Numbers outside 1 to 5 give an empty string, and unknown letters give -1.
            Assert.Equal("", QuestionClass.AnswerInt2Letter(-1));
            Assert.Equal("", QuestionClass.AnswerInt2Letter(6));
            Assert.Equal(-1, QuestionClass.AnswerLetter2Int("F"));
            Assert.Equal(-1, QuestionClass.AnswerLetter2Int(""));
        }

        [Fact]
        public void PicksGiveIndexesInTheRange()
        {
            Assert.Equal(new[] { 4, 5, 6 }, QuestionClass.ContinuePick(4, 3));
            Assert.Empty(QuestionClass.ContinuePick(4, 0));

            // Both ends, 1 and 10, lie inside the range checked below.
            var Picked = QuestionClass.RandomPick(1, 10, 9);
            Assert.Equal(9, Picked.Distinct().Count());
            Assert.All(Picked, i => Assert.InRange(i, 1, 10));
            // Asking for more than the five indexes in 3 to 7 returns all of them, in order.
            Assert.Equal(new[] { 3, 4, 5, 6, 7 }, QuestionClass.RandomPick(3, 7, 9));
        }
    }
}
