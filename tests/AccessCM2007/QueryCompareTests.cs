using System.Linq;
using System.Reflection;
using AccessCM2007.CheckObject;
using MelvoVik;
using Xunit;

namespace Tests.AccessCM2007Tests
{
    /// <summary>What IsEqualQueryWithParam rests on: the word-level SQL difference, parameter translation and the table comparisons.</summary>
    public class QueryCompareTests
    {
        readonly IsEqualQueryWithParamObject query = new IsEqualQueryWithParamObject();

        string Call(string method, params object[] args)
        {
            return (string)typeof(IsEqualQueryWithParamObject).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(query, args);
        }

        [Theory]
        [InlineData("SELECT a FROM t", "SELECT a FROM t WHERE x=1", "SELECT a FROM t<span> WHERE x=1</span>")]
        [InlineData("SELECT a FROM t", "SELECT DISTINCT a FROM t", "SELECT <span>DISTINCT </span>a FROM t")]
        [InlineData("SELECT a, b FROM t", "SELECT b FROM t", "SELECT <span>a, </span>b FROM t")]
        [InlineData("SELECT a FROM t;", "SELECT a FROM u;", "SELECT a FROM <span>u;</span>")]
        [InlineData("SELECT a FROM t", "UPDATE a FROM t", "<span>UPDATE</span> a FROM t")]
        [InlineData("SELECT a FROM t", "SELECT a  FROM t", "SELECT a <span> </span>FROM t")]
        [InlineData("SELECT a FROM t;\r\n", "SELECT a FROM u;\r\n", "SELECT a FROM <span>u;</span>\r\n")]
        [InlineData("SELECT a FROM t", "SELECT a FROM t ", "SELECT a FROM t")]
        [InlineData("SELECT a FROM t WHERE d = [시작]", "SELECT a FROM t WHERE d = [처음]", "SELECT a FROM t WHERE d = [처음]")]
        public void Diff_MarksWhatTheStudentWroteChangedOrLeftOut(string model, string student, string shown)
        {
            Assert.Equal(shown, Call("Diff", model, student));
        }

        [Fact]
        public void Difference_CountsTheEditedTokensInOrder()
        {
            uint count;
            var script = Difference.Diff(new[] { "a", "b", "c", "d" }, new[] { "x", "b", "d", "e" }, out count, null);

            Assert.Equal(4u, count);
            Assert.Equal(new[] { "Change 0 0", "Delete 2 2", "Insert 4 3" }, System.Array.ConvertAll(script, e => e.Type + " " + e.SourceIndex + " " + e.DestinationIndex));
        }

        [Fact]
        public void TranslateQuery_PutsTheValueAfterEqualsAndQuotesItElsewhere()
        {
            Assert.Equal("SELECT * FROM t WHERE d =20090501 AND n LIKE \"김\"",
                Call("TranslateQuery", "SELECT * FROM t WHERE d = [시작] AND n LIKE [이름]", "[시작]:20090501,[이름]:김"));
            var e = Assert.Throws<TargetInvocationException>(() => Call("TranslateQuery", "SELECT 1", "[시작]"));
            Assert.IsType<InvalidCheckDataException>(e.InnerException);
        }

        [Fact]
        public void Tables_AreComparedCellByCellWithOrderByAndAsRowSetsWithout()
        {
            string[,] model = query.MakeResultToTable("n,s\r\nA,1\r\nB,2\r\nA,1");
            bool[,] marks;

            Assert.True(query.IsEqualTable(model, query.MakeResultToTable("n,s\r\nA,1\r\nB,2\r\nA,1"), out marks));
            Assert.False(query.IsEqualTable(model, query.MakeResultToTable("n,s\r\nA,1\r\nA,1\r\nB,2"), out marks));
            Assert.Equal("00 00 11 11", string.Join(" ", Enumerable.Range(0, 4).Select(r => (marks[r, 0] ? "1" : "0") + (marks[r, 1] ? "1" : "0"))));
            Assert.False(query.IsEqualTable(model, query.MakeResultToTable("n,s\r\nA,1"), out marks));
            Assert.Null(marks);

            Assert.True(query.IsEqualTableNoOrder(model, query.MakeResultToTable("n,s\r\nB,2\r\nA,1\r\nA,1")));
            Assert.False(query.IsEqualTableNoOrder(model, query.MakeResultToTable("n,s\r\nB,2\r\nB,2\r\nA,1")));
        }
    }
}
