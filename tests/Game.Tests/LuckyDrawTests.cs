/*
 * Two end-to-end tests, one for the lucky draw and one for the lucky treasure. Each starts its own
 * server and enters the main city with its own account id. Each follows one path of spending, and
 * every later expected number of diamonds, credit or tickets is derived from the steps before it.
 * The order of sends therefore matters: moving or dropping a step changes every figure after it.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The lucky draw opened from the main city (a free draw, ten draws, an exchange for credit) and the lucky treasure (tickets paid, the numbers and the past stages seen).</summary>
    public class LuckyDrawTests
    {
        [Fact]
        public void DrawsGiveCreditThatBuysAnExchangeAndTenDrawsAskTheirDiamonds()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("1901");
                game.Command("send PlayerPanel OnShowLuckeyDraw");
                // Waiting for the free-draw count means the panel has its data before the title
                // and price labels are read.
                string screen = game.WaitFor("drawOne: label \"Free draws left: 1\"", 15);
                Assert.Contains("title: label \"Lucky draw\"", screen);
                Assert.Contains("TenCostDiamond: label \"450\"", screen);
                Assert.Contains("luckyDrawCreditLabel: label \"Costs 100 prestige\"", screen);
                game.Command("send LuckyDrawPanel ShowDrawListPanel");        // the prize pool
                screen = game.WaitFor("RewardItem0003", 10);
                // Part cuts the screen between two item names, so each assert reads the labels of
                // one reward item only.
                Assert.Contains("labCount: label \"x1K\"", GameSession.Part(screen, "RewardItem0001", "RewardItem0002"));
                Assert.Contains("labName: label \"diamonds\"", GameSession.Part(screen, "RewardItem0003", "jackpotPanel"));
                game.Command("send LuckyDrawPanel CloseDrawListPanel");

                game.Command("send LuckyDrawPanel DrawOne");     // the free one: the pool's first prize
                // The free draw adds 10 credit and leaves the diamonds at 500. The single-draw
                // button then changes to a paid draw.
                screen = game.WaitFor("playerCredit: label \"10\"", 10);
                Assert.Contains("drawOne: label \"Draw once\"", screen);
                // The prize shown in the get-one view is read between its item and the cost label,
                // so it is not taken from the pool list.
                Assert.Contains("labName: label \"Exp book\"", GameSession.Part(screen, "getOneItem", "oneCostDiamond"));
                Assert.Contains("diamond: label \"500\"", screen);

                game.Command("send LuckyDrawPanel CloseGetOnePanel");
                game.Command("send LuckyDrawPanel DrawTen");     // 450 diamonds; two of the ten prizes are 20 diamonds
                screen = game.WaitFor("LuckyDrawTenItem0009", 10);   // the ten prizes turn up one by one
                // Credit is 10 + 10 × 10 = 110. Diamonds are 500 − 450 + 2 × 20 = 90.
                Assert.Contains("playerCredit: label \"110\"", screen);
                Assert.Contains("labDiamond: label \"90\"", screen);

                game.Command("send LuckyDrawItem0001 Exchange");  // 100 credit for five exp books
                // 110 − 100 leaves 10 credit.
                screen = game.WaitFor("playerCredit: label \"10\"", 10);
                Assert.Contains("label: label \"Exp book x5\"", screen);

                game.Command("send LuckyDrawPanel DrawTen");     // 90 diamonds: the panel refuses
                screen = game.WaitFor("Not enough diamonds.", 10);
                Assert.Contains("contentLabel: label \"Not enough diamonds.\"", screen);
                // The refused draw leaves the credit at 10 too.
                Assert.Contains("playerCredit: label \"10\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class LuckyTreasureTests
    {
        /// <summary>
        /// Path of the progress item, used to type the ticket count into its input.
        /// </summary>
        const string Progress = Login.Window + "LuckyTreasurePanel/progressItem";

        [Fact]
        public void TicketsPaidShowTheirNumbersAndATicketPastTheStageIsRefused()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("1902");
                game.Command("send PlayerPanel OnLuckyTreasureActivity");
                string screen = game.WaitFor("LuckyItem0001", 15);
                // The first stage starts with 4 of 20 tickets sold, and a ticket costs 5 diamonds.
                Assert.Contains("CurrentCount: label \"4/20\"", GameSession.Part(screen, "LuckyItem0000", "LuckyItem0001"));
                Assert.Contains("labPrice: label \"5\"", screen);

                game.Command("type " + Progress + "/countInput 3");
                game.Command("send progressItem OnBuy");          // 3 tickets at 5 diamonds
                // 3 tickets bring the progress to 4 + 3 = 7 of 20 and the diamonds to 500 − 3 × 5
                // = 485.
                screen = game.WaitFor("labMyCount: label \"3\"", 10);
                Assert.Contains("labProgress: label \"7/20\"", screen);
                Assert.Contains("labDiamond: label \"485\"", screen);

                game.Command("send progressItem OnCheckNum");
                screen = game.WaitFor("labNums: label \"10000005", 10);
                // Three consecutive numbers, one per ticket bought, each followed by a newline in
                // the label.
                Assert.Contains("labNums: label \"10000005\\n10000006\\n10000007\\n\"", screen);
                game.Command("send progressItem OnOtherStage");   // the third stage: two before it
                screen = game.WaitFor("labNums: label \"Stage 2", 10);
                Assert.Contains("Stage 1 ", screen);

                game.Command("send LuckyItem0001 OnPlayClick");   // 4 of 10 taken: 7 more is past the stage
                game.Command("type " + Progress + "/countInput 7");
                game.Command("send progressItem OnBuy");
                screen = game.WaitFor("Sold out.", 10);
                // The refused buy leaves the second item at 4/10 and the diamonds at 485, so
                // nothing was charged.
                Assert.Contains("labProgress: label \"4/10\"", screen);
                Assert.Contains("labDiamond: label \"485\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
