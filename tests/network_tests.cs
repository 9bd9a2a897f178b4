using System;
using System.Linq;
using System.Windows.Controls;
using SilverlightApplication3;
using SilverlightApplication3.ServiceReference1;
using Xunit;

namespace tests
{
    // The jobs that go through the servers stand-in.
    public class network_tests
    {
        [Fact]
        public void a_tower_builders_placement_appears_relayed_on_the_monster_makers_board()
        {
            game a = new game();
            // Passing false skips the dispatcher reset, so both pages' timers and queued work
            // share one clock.
            game b = new game(false);
            a.click(700, 475);
            a.click(470, 130);
            b.click(700, 475);
            b.click(470, 180);
            a.run_until(() => ((client_connection)game.private_field(a.page, "client")).Socket.Connected
                && ((client_connection)game.private_field(b.page, "client")).Socket.Connected);
            Assert.NotNull(((sound_control)game.private_field(a.board, "sound_die")).M.Parent);
            b.place(1, 4, 4);
            b.run(1);
            // The page whose placement was just tried still shows no tower1 image after a tick.
            Assert.Empty(b.on_board("tower1"));
            a.place(1, 2, 2);
            // Tile (2,2) is clicked at 361,156, since board_x(2) = 305 + 46 and board_y(2) = 100 +
            // 46.
            a.run_until(() => b.on_board("tower1").Count == 1);
            Assert.Single(a.on_board("tower1"));
            Assert.Equal(game.place_of(a.on_board("tower1")[0]), game.place_of(b.on_board("tower1")[0]));
        }

        // Plays a game with that many lives to its end, types the name into the form and submits
        // it: the answer that reaches the page, on the test's (the UI) thread.
        static highscore submit(int lives_in, string name_in, out int level_out)
        {
            game g = new game();
            g.player1.Lifes = lives_in;
            g.start_waves();
            while (!g.shows("Game Over")) g.run(10);
            // Splitting a line such as TextBlock 473,40 "level 3" on spaces and quotes gives
            // TextBlock, 473,40, an empty word, level, 3, so index 4 holds the level.
            level_out = int.Parse(g.show().Single(l => l.StartsWith("TextBlock 473,40 \"level ")).Split(' ', '"')[4]);
            ((Canvas)g.map.Children.Last()).Children.OfType<TextBox>().Single().Text = name_in;
            Service1SoapClient proxy = (Service1SoapClient)game.private_field(g.page, "proxy");
            highscore answer = null;
            int thread = -1;
            proxy.addscoreCompleted += (sender, e) =>
            {
                answer = e.Result;
                thread = Environment.CurrentManagedThreadId;
            };
            g.click(390, 360);
            g.run_until(() => answer != null);
            // The completion ran on this thread because the page's synchronization context posts
            // it to the dispatcher, which run_until pumps here.
            Assert.Equal(Environment.CurrentManagedThreadId, thread);
            return answer;
        }

        [Fact]
        public void the_score_form_sends_name_score_and_level_and_the_service_answers_every_score_kept_best_first()
        {
            int first_level, second_level;
            highscore first = submit(1, "", out first_level);
            achievement sent = first.scores.Single(a => a.name == "");
            // The score sent is ten times the level reached.
            Assert.Equal(first_level * 10, sent.score);
            Assert.Equal(first_level, sent.level);
            highscore second = submit(20, "bob", out second_level);
            Assert.True(second_level > first_level);
            // The service keeps scores from earlier games, so only these two names are compared;
            // the higher score puts bob first.
            Assert.Equal(new[] { "bob", "" }, second.scores.Where(a => a.name == "bob" || a.name == "").Select(a => a.name));
            Assert.Equal(second.scores.OrderByDescending(a => a.score).Select(a => a.score), second.scores.Select(a => a.score));
            Assert.Equal(second_level * 10, second.scores.First(a => a.name == "bob").score);
        }
    }
}
