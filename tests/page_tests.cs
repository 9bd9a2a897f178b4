/*
 * Drives a whole game page through the game helper and its plugin member, asserting on the text
 * lines show() returns, each naming a control type, then its x,y position, then size, text or
 * opacity. Every test builds a fresh game and mixes clicks, mouse moves, key presses and place
 * calls with run(n) to advance ticks, because a placed tower appears and an upgrade shows its gold
 * only after a tick. Tile points come from board_x and board_y, panel points from fixed
 * coordinates. instructions_x lets the first test see the instructions box slide.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Xunit;

namespace tests
{
    // The jobs a player does on the page, through the plug-in stand-in.
    public class page_tests
    {
        /// <summary>
        /// Finds the one TextBox line containing "select towers" and reads its x from a line of the
        /// form "TextBox x,y ...": splitting on space and comma leaves x at index 1.
        /// InvariantCulture keeps a decimal point readable under any locale, and Single throws if
        /// the box is missing or shown twice.
        /// </summary>
        static double instructions_x(game g)
        {
            string line = g.show().Single(l => l.StartsWith("TextBox") && l.Contains("select towers"));
            return double.Parse(line.Split(' ', ',')[1], CultureInfo.InvariantCulture);
        }

        [Fact]
        public void start_shows_board_palette_panels_status_and_sliding_instructions_but_no_start_button()
        {
            game g = new game();
            List<string> shown = g.show();
            // The board's top-left corner is 305,100, and 225 faint rectangles are one per tile of
            // the 15 by 15 board (15 * 15 = 225).
            Assert.Equal(8, shown.Count(l => l.StartsWith("Line 305,100")));
            Assert.Equal(225, shown.Count(l => l.StartsWith("Rectangle") && l.EndsWith("23x23 opacity 0.1")));
            // Palette images sit 20 pixels apart: i = 1 gives x 675, i = 5 gives x 755.
            for (int i = 1; i <= 5; i++) Assert.Contains("Image " + (655 + 20 * i) + ",105 30x30 Res/tower" + i + ".png", shown);
            Assert.Contains("TextBlock 173,40 \"gold left : 50\"", shown);
            Assert.Contains("TextBlock 323,40 \"lives : 20\"", shown);
            Assert.Contains("TextBlock 473,40 \"game yet to start\"", shown);
            Assert.Contains("Button 680,430 100x30 \"Restart\" opacity 0.8", shown);
            Assert.DoesNotContain(shown, l => l.Contains("Start game"));
            double x = instructions_x(g);
            // After 3000 ticks the box has moved right, yet with no start the status still reads
            // "game yet to start" and no monster is on the board.
            g.run(3000);
            Assert.True(instructions_x(g) > x);
            Assert.Equal("nothing", g.plugin.click(700, 75));
            g.run(3000);
            Assert.True(g.shows("\"game yet to start\""));
            Assert.Empty(g.on_board("monster"));
        }

        [Fact]
        public void picking_a_palette_tower_shows_its_figures_and_turns_it_half_transparent()
        {
            game g = new game();
            // A click at x 700 picks the second tower and one at 680 the first; the picked one is
            // drawn at opacity 0.5 and its figures fill the panel.
            g.click(700, 110);
            List<string> shown = g.show();
            Assert.Contains("Image 695,105 30x30 Res/tower2.png opacity 0.5", shown);
            Assert.Contains("TextBlock 675,295 \"Damage : 15\"", shown);
            Assert.Contains("TextBlock 675,367 \"Cost : 15\"", shown);
            g.click(680, 110);
            Assert.Contains("Image 695,105 30x30 Res/tower2.png", g.show());
            Assert.Contains("TextBlock 675,295 \"Damage : 10\"", g.show());
        }

        [Fact]
        public void with_a_tower_picked_the_marker_follows_the_free_tiles()
        {
            game g = new game();
            // With nothing picked, hovering a free tile draws no 0.3 marker.
            g.plugin.move(game.board_x(4) + 5, game.board_y(5) + 5);
            Assert.False(g.shows("opacity 0.3"));
            g.place(1, 2, 2);
            g.run(1);
            g.plugin.move(game.board_x(4) + 5, game.board_y(5) + 5);
            // The marker sits on the hovered tile: column 4 gives 305 + 4 * 23 = 397 and row 5
            // gives 100 + 5 * 23 = 215.
            Assert.Contains("Rectangle 397,215 23x23 opacity 0.3", g.show());
            g.plugin.move(game.board_x(5) + 5, game.board_y(5) + 5);
            Assert.Contains("Rectangle 420,215 23x23 opacity 0.3", g.show());
            // Tile 2,2 holds the tower and 100,300 is off the board, so neither shows a marker.
            g.plugin.move(game.board_x(2) + 5, game.board_y(2) + 5);
            Assert.False(g.shows("opacity 0.3"));
            g.plugin.move(100, 300);
            Assert.False(g.shows("opacity 0.3"));
        }

        [Fact]
        public void a_placed_tower_stands_on_the_next_tick_costs_its_price_and_is_shown_on_a_click()
        {
            game g = new game();
            g.place(1, 2, 2);
            // Before a tick the tower is not on the board; after one it stands and gold drops from
            // 50 by its price of 5 to 45.
            Assert.Empty(g.on_board("tower1"));
            g.run(1);
            Assert.Equal(new[] { "Image 348.5,143.5 30x30 Res/tower1.png" }, g.on_board("tower1"));
            Assert.True(g.shows("\"gold left : 45\""));
            g.click(game.board_x(2) + 10, game.board_y(2) + 10);
            // A click on the standing tower only selects it: the sell button offers 4 (5 less a
            // fine of 1), and another tick neither sells it nor changes gold.
            Assert.True(g.shows("\"Sell for : 4\""));
            g.run(1);
            Assert.Single(g.on_board("tower1"));
            Assert.True(g.shows("\"gold left : 45\""));
        }

        [Fact]
        public void a_placed_tower_shows_its_figures_its_sell_price_and_the_next_level()
        {
            game g = new game();
            g.place(3, 3, 3);
            g.run(1);
            g.click(game.board_x(3) + 10, game.board_y(3) + 10);
            List<string> shown = g.show();
            // For the third tower's first level the panel shows current figures on top, the next
            // level's figures under the Upgrade button, and a sell price of 23, its cost of 30
            // less a fine of 7.
            Assert.Contains("TextBlock 165,105 \"Damage : 20\"", shown);
            Assert.Contains("TextBlock 165,123 \"Range : 56\"", shown);
            Assert.Contains("Button 165,370 80x20 \"Sell for : 23\" opacity 0.8", shown);
            Assert.Contains("Button 165,230 80x20 \"Upgrade\" opacity 0.8", shown);
            Assert.Contains("TextBlock 165,260 \"Damage : 40\"", shown);
            Assert.Contains("TextBlock 165,280 \"Range : 84\"", shown);
            Assert.Contains("TextBlock 165,300 \"Releoad time : 30\"", shown);
            Assert.Contains("TextBlock 165,320 \"Cost : 100\"", shown);
        }

        [Fact]
        public void upgrade_pays_the_next_cost_and_raises_the_figures_unless_gold_would_go_below_zero()
        {
            game g = new game();
            g.place(1, 2, 2);
            g.run(1);
            g.click(game.board_x(2) + 10, game.board_y(2) + 10);
            // 200,235 lies inside the Upgrade button at 165,230 80x20; paying the next cost of 15
            // takes gold from 45 to 30 and damage from 10 to 12.
            g.click(200, 235);
            g.run(1);
            Assert.True(g.shows("\"gold left : 30\""));
            Assert.True(g.shows("TextBlock 165,105 \"Damage : 12\""));
            Assert.True(g.shows("TextBlock 165,320 \"Cost : 15\""));
            Assert.Single(g.on_board("upgrade_effect.png"));
            // The third tower's price of 30 spends the last gold, so the next upgrade, costing 15,
            // would leave -15 and is refused with damage still 12.
            g.place(3, 5, 5);
            g.run(1);
            Assert.True(g.shows("\"gold left : 0\""));
            g.click(game.board_x(2) + 10, game.board_y(2) + 10);
            g.click(200, 235);
            g.run(1);
            Assert.True(g.shows("\"gold left : 0\""));
            Assert.True(g.shows("TextBlock 165,105 \"Damage : 12\""));
        }

        [Fact]
        public void a_sold_tower_pays_its_worth_less_the_fine_and_leaves_on_the_next_tick()
        {
            game g = new game();
            g.place(1, 2, 2);
            g.run(1);
            g.click(game.board_x(2) + 10, game.board_y(2) + 10);
            // 200,375 hits the sell button at 165,370; gold rises at once from 45 to 49, while the
            // tower leaves only on the next tick and its tile can take a tower again (49 - 15 =
            // 34).
            g.click(200, 375);
            Assert.True(g.shows("\"gold left : 49\""));
            Assert.False(g.shows("Sell for"));
            g.run(1);
            Assert.Empty(g.on_board("tower1"));
            g.place(2, 2, 2);
            g.run(1);
            Assert.Single(g.on_board("tower2"));
            Assert.True(g.shows("\"gold left : 34\""));
        }

        [Fact]
        public void restart_builds_a_new_game()
        {
            game g = new game();
            g.place(1, 2, 2);
            g.run(1);
            // 700,440 lies inside the Restart button at 680,430 100x30; the fresh game has full
            // gold, no towers and has not started.
            g.click(700, 440);
            Assert.Empty(g.on_board("tower1"));
            Assert.True(g.shows("\"gold left : 50\""));
            Assert.True(g.shows("\"game yet to start\""));
            g.place(1, 2, 2);
            g.run(1);
            Assert.True(g.shows("\"gold left : 45\""));
        }

        [Fact]
        public void exit_shows_the_menu_and_play_solo_starts_a_new_game_whose_gold_the_status_follows()
        {
            game g = new game();
            g.place(1, 2, 2);
            g.run(1);
            // A click below the Restart button brings up the menu and hides the status; 470,230
            // then hits "play solo", whose new game charges 15 for the second tower (50 - 15 =
            // 35).
            g.click(700, 475);
            List<string> shown = g.show();
            Assert.Contains("Button 460,120 150x30 \"play as tower builder\"", shown);
            Assert.Contains("Button 460,170 150x30 \"play as monster maker\"", shown);
            Assert.Contains("Button 460,220 150x30 \"play solo\"", shown);
            Assert.DoesNotContain(shown, l => l.Contains("gold left"));
            g.click(470, 230);
            Assert.True(g.shows("\"gold left : 50\""));
            Assert.Empty(g.on_board("tower1"));
            g.place(2, 4, 4);
            g.run(1);
            Assert.True(g.shows("\"gold left : 35\""));
        }

        [Fact]
        public void key_p_pauses_the_game_loop()
        {
            game g = new game();
            g.click(680, 110);
            // P is pressed after picking the first tower; for 1000 ticks afterwards the tile click
            // places nothing and gold stays 50.
            g.plugin.key(Key.P);
            g.click(game.board_x(2) + 10, game.board_y(2) + 10);
            g.run(1000);
            Assert.Empty(g.on_board("tower1"));
            Assert.True(g.shows("\"gold left : 50\""));
        }
    }
}
