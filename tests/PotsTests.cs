/*
 * Checks PotCollection.Parse on pipe-separated pot amounts, where the first amount is the main
 * pot. It also checks Set, which copies the entries from a given index of another collection into
 * the existing collection.
 */
namespace Tests
{
    using System.Linq;
    using TORRILOR.Game.Poker.Controllers;
    using Xunit;

    /// <summary>
    /// The pots of a table state message, as the table controller reads them.
    /// </summary>
    public class PotsTests
    {
        private static decimal[] Amounts(PotCollection pots)
        {
            return pots.ToArray().Select(p => p.Amount).ToArray();
        }

        [Fact]
        public void ParseReadsMainPotFirstAndRoundTrips()
        {
            // Spaces around an amount are trimmed. ToString joins the amounts with pipes and keeps
            // 120.50 with its two decimals.
            PotCollection pots = PotCollection.Parse("120.50|40| 15 ");

            Assert.Equal(new[] { 120.50m, 40m, 15m }, Amounts(pots));
            Assert.Equal("120.50|40|15", pots.ToString());
        }

        [Theory]
        [InlineData("   ")]
        [InlineData("||")]
        public void ParseOfNoAmountsGivesNoPots(string text)
        {
            // Text holding only spaces, or only empty fields, gives an empty collection.
            Assert.Empty(PotCollection.Parse(text));
        }

        [Fact]
        public void ParseKeepsThePlaceOfAMissingOrUnreadableAmount()
        {
            // Side pot numbers must stay those of the server: pot 3 is still the fourth entry.
            PotCollection pots = PotCollection.Parse("100||abc|7|");

            // An empty or unreadable field in the middle becomes 0 in its place, while the
            // trailing empty field adds no entry.
            Assert.Equal(new[] { 100m, 0m, 0m, 7m }, Amounts(pots));
        }

        [Fact]
        public void SetTakesTheSidePotsAndUpdatesBoundPotsInPlace()
        {
            PotCollection sidePots = PotCollection.Parse("1|2|3");
            Pot firstSidePot = sidePots[0];
            int changes = 0;
            firstSidePot.PropertyChanged += (s, e) => ++changes;

            // Set from index 1 skips the main pot, so from 50|20 only 20 remains. That value is
            // written into the existing first Pot, which keeps the same object and raises
            // PropertyChanged once.
            sidePots.Set(PotCollection.Parse("50|20"), 1);

            Assert.Equal(new[] { 20m }, Amounts(sidePots));
            Assert.Same(firstSidePot, sidePots[0]);
            Assert.Equal(1, changes);

            // With only a main pot there is nothing from index 1 onward, so the side pots are
            // cleared.
            sidePots.Set(PotCollection.Parse("50"), 1);
            Assert.Empty(sidePots);
        }
    }
}
