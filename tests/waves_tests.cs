/*
 * Runs whole waves through the game helper, calling start_waves in place of the Start game button,
 * and reads monster places with place_of. run_until_shown advances 1000 ticks at a time, at most
 * 400 times, until a text appears, and fails with that text as its message otherwise. The tests
 * cover the path monsters take, shots with their rewards, lost lives with their sounds, and the
 * two endings, game over at zero lives and victory after the last stage.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Xunit;

namespace tests
{
    // The waves, behind the expiry check: each test calls the Start game button's handler itself.
    public class waves_tests
    {
        static void run_until_shown(game g, string text_in)
        {
            for (int i = 0; i < 400 && !g.shows(text_in); i++) g.run(1000);
            Assert.True(g.shows(text_in), text_in);
        }

        [Fact]
        public void levels_follow_and_their_monsters_walk_the_shortest_free_path_from_the_left_gap_to_the_right()
        {
            game g = new game();
            g.start_waves();
            g.run(1);
            Assert.True(g.shows("\"level 1\""));
            g.run(45);
            // After 45 ticks the first spider is at the board's left edge near x 305, at y 261 =
            // 100 + 161, the top of row 7, and all spiders stay on that row.
            double[] first = game.place_of(g.on_board("monster_sil1.png").Single());
            Assert.InRange(first[0], 305, 307);
            Assert.Equal(261, first[1]);
            g.run(200);
            Assert.All(g.on_board("monster_sil1.png"), line => Assert.Equal(261, game.place_of(line)[1]));
            // A tower on tile 10,7 blocks row 7, so some spider must leave y 261; meanwhile level
            // 2 brings the second kind, and by level 3 lives have been lost.
            g.place(1, 10, 7);
            bool detoured = false, second_kind = false;
            for (int i = 0; i < 1500; i++)
            {
                g.run(1);
                detoured |= g.on_board("monster_sil1.png").Any(line => game.place_of(line)[1] != 261);
                second_kind |= g.shows("\"level 2\"") && g.on_board("monster2.png").Any();
            }
            Assert.True(detoured);
            Assert.True(second_kind);
            Assert.Single(g.on_board("tower1"));
            Assert.True(g.shows("\"level 3\""));
            Assert.False(g.shows("\"lives : 20\""));
        }

        [Fact]
        public void towers_shoot_and_a_kill_pays_its_reward_with_a_sound_while_an_escape_costs_a_life_with_a_sound()
        {
            game g = new game();
            g.place(1, 3, 6);
            g.run(1);
            g.start_waves();
            MediaElement die = g.board_canvas.Children.OfType<MediaElement>().Single(m => m.Source.OriginalString == "Res/bye1.mp3");
            MediaElement flee = g.board_canvas.Children.OfType<MediaElement>().Single(m => m.Source.OriginalString == "Res/papai.mp3");
            bool shot = false;
            for (int i = 0; i < 2000 && !g.shows("\"+1\""); i++)
            {
                g.run(1);
                shot |= g.on_board("shot1.png").Any();
            }
            Assert.True(shot);
            Assert.True(g.shows("TextBlock") && g.shows("\"+1\""));
            Assert.Equal(MediaElementState.Playing, die.CurrentState);
            // The first kill pays 1: 50 - 5 for the tower + 1 = 46.
            Assert.True(g.shows("\"gold left : 46\""));
            Assert.Equal(MediaElementState.Stopped, flee.CurrentState);
            for (int i = 0; i < 2000 && g.shows("\"lives : 20\""); i++) g.run(1);
            Assert.True(g.shows("\"lives : 19\""));
            Assert.Equal(MediaElementState.Playing, flee.CurrentState);
        }

        [Fact]
        public void at_zero_lives_the_loop_stops_with_game_over_and_the_score_form()
        {
            game g = new game();
            g.start_waves();
            run_until_shown(g, "Game Over");
            Assert.True(g.shows("\"lives : 0\""));
            // Splitting on space and quote puts the level number at index 4; the score is that
            // level with a 0 appended, ten times the level.
            string level = g.show().Single(l => l.StartsWith("TextBlock 473,40 \"level ")).Split(' ', '"')[4];
            Assert.True(g.shows("\"score : " + level + "0   your name :\""));
            Assert.True(g.shows("Button 380,350 100x30 \"submit\""));
            List<string> monsters = g.on_board("monster");
            Assert.NotEmpty(monsters);
            g.run(1000);
            Assert.Equal(monsters, g.on_board("monster"));
        }

        [Fact]
        public void after_the_last_stage_with_the_board_empty_comes_victory_and_the_score_form()
        {
            game g = new game();
            // Lives are raised so that escapes cannot end the game before the last stage.
            g.player1.Lifes = 100000;
            g.start_waves();
            run_until_shown(g, "Victory!");
            Assert.Empty(g.on_board("monster"));
            // Victory leaves the status at level 201 and the score at 2010, ten times that level.
            Assert.True(g.shows("\"level 201\""));
            Assert.True(g.shows("\"score : 2010   your name :\""));
        }
    }
}
