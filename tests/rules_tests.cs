/*
 * Exercises the model classes directly: map path finding, tower placement and refusal on
 * game_board, monster walking and armour, shots, tower upgrade prices and the Scenario that
 * releases waves. Each instance builds a solo player and a game_board on a 345-pixel canvas split
 * into 15 tiles of 23 pixels. tile converts a column and row to a point just inside that tile, and
 * towers_standing counts tower images on the board canvas, read after a game_loop call that
 * follows each placement. Tests that build towers or monsters without a board set the static
 * thing.tile_size to 23 themselves.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using SilverlightApplication3;
using Xunit;
using Point = SilverlightApplication3.Point;
using Rectangle = SilverlightApplication3.Rectangle;

namespace tests
{
    // The rules the jobs rest on, on a board built as Page builds it (15 tiles of 23 pixels).
    public class rules_tests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with its own player,
        /// canvases and board; the freezing part of the laser test builds a second instance for the
        /// same reason.
        /// </summary>
        player player1 = new player(player_type.player_solo);
        Canvas board_canvas = new Canvas { Width = 345, Height = 345 };
        Canvas board_select = new Canvas();
        game_board board;

        public rules_tests()
        {
            // 345 = 15 * 23 matches the tile count of 15; board_select is kept so the select
            // panel's text can be read after a click on a monster.
            board = new game_board(20, player1, board_canvas, new Canvas { Width = 120, Height = 190 }, new Canvas(), 15, board_select, new TextBox(), new Canvas());
        }

        static Point tile(int column_in, int row_in)
        {
            // The extra pixel puts the point inside the tile rather than on its edge: column 7,
            // row 2 gives 162,47.
            return new Point(23 * column_in + 1, 23 * row_in + 1);
        }

        int towers_standing()
        {
            // Counts only Image children whose BitmapImage source path begins with Res/tower,
            // which is how placed towers are drawn.
            return board_canvas.Children.OfType<Image>().Count(i => i.Source is BitmapImage && ((BitmapImage)i.Source).UriSource.OriginalString.StartsWith("Res/tower"));
        }

        // A spider at the left gap, made too strong to die of the towers' shots.
        static monster strong_spider()
        {
            // 161 = 7 * 23, the top of row 7, where the left gap is; twenty upgrades make the
            // spider survive the towers met in these tests.
            monster m = new monster1(new Rectangle(0, 0, 20, 20), new Point(0, 161));
            for (int i = 0; i < 20; i++) m.upgrade_thing();
            return m;
        }

        [Fact]
        public void map_finds_the_shortest_free_path_to_the_right_gap_and_none_when_it_is_closed()
        {
            map m = new map(new Rectangle(0, 0, 345, 345), 15);
            // On an empty map the path runs straight along row 7 with one rectangle per column
            // after the start, 14 in all, ending at x 322 = 14 * 23.
            List<Rectangle> straight = m.find_path(new Point(0, 161));
            Assert.Equal(14, straight.Count);
            Assert.All(straight, r => Assert.Equal(161, r.Y));
            Assert.Equal(322, straight.Last().X);
            // A wall down column 7 with only row 2 open forces a detour five rows up and five back
            // down, so 14 + 2 * 5 = 24 rectangles, one of them the gap tile at 161,46.
            for (int row = 0; row < 15; row++)
                if (row != 2) m.Place_Tower(tile(7, row), null);
            List<Rectangle> through_gap = m.find_path(new Point(0, 161));
            Assert.Contains(through_gap, r => r.X == 161 && r.Y == 46);
            Assert.Equal(14 + 2 * 5, through_gap.Count);
            Assert.True(m.path_free(new Point(0, 161)));
            // Closing the gap leaves no path: find_path gives null and path_free false.
            m.Place_Tower(tile(7, 2), null);
            Assert.Null(m.find_path(new Point(0, 161)));
            Assert.False(m.path_free(new Point(0, 161)));
            // 350 does not divide evenly into 15 tiles; a point near the far corner must still map
            // to a tile that reads as free.
            map wide = new map(new Rectangle(0, 0, 350, 350), 15);
            Assert.True(wide.tile_not_taken(wide.pos_to_loc(new Point(348, 348))));
        }

        [Fact]
        public void a_placement_is_refused_at_no_cost_when_it_closes_the_last_path_gold_is_short_or_a_monster_stands_there()
        {
            // Fourteen towers down column 5, rows 0 to 13, at 5 gold each take 1000 to 930.
            player1.Gold = 1000;
            for (int row = 0; row < 14; row++)
            {
                board.CreatTower(tile(5, row), image_key.tower);
                board.game_loop();
            }
            Assert.Equal(14, towers_standing());
            Assert.Equal(930, player1.Gold);
            // Row 14 would close the last path, so the placement is refused and nothing is
            // charged.
            board.CreatTower(tile(5, 14), image_key.tower);
            board.game_loop();
            Assert.Equal(14, towers_standing());
            Assert.Equal(930, player1.Gold);
            // Across these two placements, the first one's tower disabled before the loop, 14
            // towers still stand and exactly one price of 5 is taken (930 to 925).
            tower sold = board.CreatTower(tile(5, 0), image_key.tower);
            sold.Enabled = false;
            board.game_loop();
            board.CreatTower(tile(5, 14), image_key.tower);
            board.game_loop();
            Assert.Equal(14, towers_standing());
            Assert.Equal(925, player1.Gold);

            // 4 gold is below the price of 5, so the placement is refused without a charge.
            player1.Gold = 4;
            board.CreatTower(tile(10, 10), image_key.tower);
            board.game_loop();
            Assert.Equal(14, towers_standing());
            Assert.Equal(4, player1.Gold);

            player1.Gold = 100;
            // The spider stands on tile 0,7; a tower there is refused, gold is untouched and the
            // select panel describes the spider instead.
            board.Add_monster(strong_spider());
            board.CreatTower(tile(0, 7), image_key.tower);
            board.game_loop();
            Assert.Equal(14, towers_standing());
            Assert.Equal(100, player1.Gold);
            Assert.Contains(board_select.Children.OfType<TextBlock>(), t => t.Text == "Spider : quick and weak");
        }

        [Fact]
        public void monsters_take_the_new_shortest_path_when_towers_change_and_an_escape_costs_a_life()
        {
            player1.Gold = 1000;
            monster m = strong_spider();
            board.Add_monster(m);
            // Twenty ticks let the spider walk in before the wall goes up behind it.
            for (int i = 0; i < 20; i++) board.game_loop();
            List<Rectangle> wall = new List<Rectangle>();
            // The wall fills column 7 from row 3 down, leaving rows 0 to 2 open; wall collects the
            // same tiles as rectangles for the overlap check.
            for (int row = 3; row < 15; row++)
            {
                board.CreatTower(tile(7, row), image_key.tower);
                board.game_loop();
                wall.Add(new Rectangle(161, 23 * row, 23, 23));
            }
            Assert.Equal(12, towers_standing());
            bool through_gap = false;
            // The spider must never touch a wall tile and must at some tick be inside column 7
            // above y 69 (3 * 23), that is in the gap; the loop ends once it is disabled.
            for (int i = 0; i < 5000 && m.Enabled; i++)
            {
                board.game_loop();
                Assert.DoesNotContain(wall, r => r.IntersectsWith(m.GetRect()));
                through_gap |= m.Location.X > 150 && m.Location.X < 170 && m.Location.Y < 69;
            }
            Assert.True(through_gap);
            // Reaching the right side disables the spider without killing it and costs one of the
            // 20 lives.
            Assert.False(m.Enabled);
            Assert.False(m.Killed);
            Assert.Equal(19, player1.Lifes);
        }

        [Fact]
        public void a_tower_fires_at_the_nearest_monster_in_range_at_its_reload_rate()
        {
            thing.tile_size = 23;
            // A first-level tower at 100,100; near is 20 pixels straight below, far 30 to the
            // right, out_of_range 100 to the right.
            tower t = game_board.key_to_tower(image_key.tower, new Point(100, 100), 28, new Point(0, 0));
            monster near = new monster1(new Rectangle(0, 0, 20, 20), new Point(100, 120));
            monster far = new monster1(new Rectangle(0, 0, 20, 20), new Point(130, 100));
            monster out_of_range = new monster1(new Rectangle(0, 0, 20, 20), new Point(200, 100));
            List<shot> shots = new List<shot>();
            for (int i = 0; i < 20; i++)
                t.time_event(new List<thing> { far, out_of_range, near }, new tower.Tdelegate(s => shots.Add(s)));
            // Twenty calls give two shots of 10 damage, each aimed near 90 degrees, toward near
            // even though far comes first in the list; forty calls with only out_of_range give
            // none.
            Assert.Equal(2, shots.Count);
            Assert.Equal(10, shots[0].Damage);
            Assert.InRange(shots[0].Angel, 80, 100);
            shots.Clear();
            for (int i = 0; i < 40; i++)
                t.time_event(new List<thing> { out_of_range }, new tower.Tdelegate(s => shots.Add(s)));
            Assert.Empty(shots);
        }

        [Fact]
        public void armour_lowers_each_hit_a_kill_ends_the_monster_and_a_slowed_one_walks_by_its_power()
        {
            monster worm = new monster3(new Rectangle(0, 0, 20, 20), new Point(0, 0));
            // A 10-point hit leaves 81 and a 1-point hit still takes 1; after an upgrade life is
            // 120, armour 2 and the kill reward 3, and a 200-point hit kills and disables the
            // worm.
            worm.hit(10, null);
            Assert.Equal(81, worm.Life);
            worm.hit(1, null);
            Assert.Equal(80, worm.Life);
            worm.upgrade_thing();
            Assert.Equal(120, worm.Life);
            Assert.Equal(2, worm.Armor);
            Assert.Equal(3, worm.Gold_price);
            worm.hit(200, null);
            Assert.True(worm.Killed);
            Assert.False(worm.Enabled);

            thing.tile_size = 23;
            monster walker = new monster1(new Rectangle(0, 0, 20, 20), new Point(0, 0));
            monster slowed = new monster1(new Rectangle(0, 0, 20, 20), new Point(0, 0));
            // A two-tile path: right to 23,0 then down to 23,23; new_path accepts it, and a null
            // path returns false.
            List<Rectangle> path = new List<Rectangle> { new Rectangle(23, 0, 23, 23), new Rectangle(23, 23, 23, 23) };
            Assert.True(walker.new_path(path));
            Assert.True(slowed.new_path(path));
            Assert.False(slowed.new_path(null));
            slowed.hit(0, new object_condition(enum_condition.slowed, 100, 2));
            // In 46 ticks the plain spider walks 23 pixels, half a pixel a tick, while the slowed
            // one covers only 10 to 13.
            for (int i = 0; i < 46; i++)
            {
                walker.time_event();
                slowed.time_event();
            }
            Assert.Equal(23, walker.Location.X);
            Assert.InRange(slowed.Location.X, 10, 13);
            // Another 46 ticks take the walker down to the last tile, where it disables itself
            // without being killed, as an escape.
            for (int i = 0; i < 46; i++) walker.time_event();
            Assert.Equal(23, walker.Location.Y);
            Assert.False(walker.Enabled);
            Assert.False(walker.Killed);

            movement_vector vector = new movement_vector(new Point(1, 0), 1, 2);
            Point at = new Point(0, 0);
            // Five moves stop once the vector's steps run out, and setting Steps_left to 1
            // afterwards does not carry x past 2.
            for (int i = 0; i < 5; i++) at = vector.move_forward(at, 1);
            vector.Steps_left = 1;
            for (int i = 0; i < 2; i++) at = vector.move_forward(at, 1);
            Assert.Equal(2, at.X);
        }

        [Fact]
        public void a_shot_flies_its_distance_and_the_laser_stays_its_time_hitting_with_its_far_end()
        {
            // The bullet moves 3 pixels a tick along angle 0, is still live at 3 and is disabled
            // on reaching 9 after three ticks.
            shot bullet = new shot1("bb", 0, 10, 9, new Point(0, 0), new Rectangle(0, 0, 3, 3));
            bullet.time_event();
            Assert.Equal(3, bullet.Location.X, 6);
            Assert.True(bullet.Enabled);
            bullet.time_event();
            bullet.time_event();
            Assert.Equal(9, bullet.Location.X, 6);
            Assert.False(bullet.Enabled);

            // The laser's collision rectangle covers its far end: with height 10 it meets a box at
            // x 30 but not one at x 0.
            shot laser = new shot4("lazer", "bb", 0, 7, 40, new Point(0, 0), new Rectangle(0, 0, 40, 1));
            laser.visual.Height = 10;
            Assert.True(laser.Rect_for_colision().IntersectsWith(new Rectangle(30, 0, 20, 20)));
            Assert.False(laser.Rect_for_colision().IntersectsWith(new Rectangle(0, 0, 20, 20)));
            // The laser never moves; it stays live for 17 ticks and is disabled on the 18th.
            for (int i = 0; i < 17; i++) laser.time_event();
            Assert.True(laser.Enabled);
            Assert.Equal(0, laser.Location.X);
            laser.time_event();
            Assert.False(laser.Enabled);
        }

        [Fact]
        public void on_the_board_the_laser_hits_every_tick_with_its_effect_and_a_freeze_shot_slows_all_it_touches()
        {
            player1.Gold = 1000;
            board.CreatTower(tile(3, 6), image_key.tower4);
            board.game_loop();
            monster target = strong_spider();
            board.Add_monster(target);
            List<int> lives = new List<int>();
            bool effect = false;
            // Life is recorded every tick, and a red-stroked Line appearing on the board canvas
            // marks the laser's effect.
            for (int i = 0; i < 200; i++)
            {
                board.game_loop();
                lives.Add(target.Life);
                effect |= board_canvas.Children.OfType<Line>().Any(l => ((SolidColorBrush)l.Stroke).Color.Equals(Colors.Red));
            }
            int streak = 0, longest = 0;
            // Each pair of neighbouring ticks gives the damage dealt between them; a run of 2 to
            // 18 consecutive damaging ticks shows the laser hitting on every tick while it stands.
            foreach (int damage in lives.Zip(lives.Skip(1), (a, b) => a - b))
            {
                streak = damage > 0 ? streak + 1 : 0;
                longest = System.Math.Max(longest, streak);
            }
            Assert.InRange(longest, 2, 18);
            Assert.True(effect);

            rules_tests freeze = new rules_tests();
            freeze.player1.Gold = 1000;
            freeze.board.CreatTower(tile(2, 6), image_key.tower5);
            freeze.board.game_loop();
            // A second CreatTower on the occupied tile returns a tower, and that returned tower is
            // upgraded four times.
            tower freezer = freeze.board.CreatTower(tile(2, 6), image_key.tower5);
            for (int i = 0; i < 4; i++) freezer.upgrade_thing();
            monster first = strong_spider(), second = strong_spider();
            freeze.board.Add_monster(first);
            freeze.board.Add_monster(second);
            int first_out = -1, second_out = -1;
            for (int ticks = 0; ticks < 2000; ticks++)
            {
                freeze.board.game_loop();
                if (!first.Enabled && first_out < 0) first_out = ticks;
                if (!second.Enabled && second_out < 0) second_out = ticks;
            }
            Assert.True(first.Life < strong_spider().Life && second.Life < strong_spider().Life);
            // 322 pixels at half a pixel a tick take 644 ticks, so leaving after at least 2 * 322
            // + 100 = 744 shows both spiders were slowed, and their lowered life shows they were
            // hit.
            Assert.InRange(first_out, 2 * 322 + 100, 2000);
            Assert.InRange(second_out, 2 * 322 + 100, 2000);
        }

        [Fact]
        public void upgrades_cost_the_next_level_until_the_last_and_the_worth_sums_what_was_paid()
        {
            tower t = game_board.key_to_tower(image_key.tower, new Point(0, 0), 28, new Point(0, 0));
            // A level-one tower costs 5, the next level 15, and its sell fine is 1.
            Assert.Equal(5, t.Cost);
            Assert.Equal(15, t.Cost_next);
            Assert.Equal(1, t.Sell_fine);
            for (int i = 0; i < 4; i++) t.upgrade_thing();
            // After four upgrades the tower is at its last level: Cost and Cost_next are both 130,
            // reload is 10 ticks, and worth is 225, the sum paid over the five levels.
            Assert.False(t.upgradeable);
            Assert.Equal(130, t.Cost);
            Assert.Equal(130, t.Cost_next);
            Assert.Equal(10, t.Ticks_to_update_next);
            Assert.Equal(225, t.get_worth());
            // Fines match a quarter of the worth truncated: 225 / 4 gives 56 and 5 / 4 gives 1;
            // the page's third tower, worth 30, sells for 30 - 7 = 23 the same way.
            Assert.Equal(56, t.Sell_fine);
            // An upgrade past the last level still sets damage to 40.
            t.upgrade_thing();
            Assert.Equal(40, t.Damage);
        }

        [Fact]
        public void the_scenario_releases_each_levels_kind_and_count_and_each_round_makes_them_stronger()
        {
            List<monster> released = new List<monster>();
            int started = 0;
            Scenario scenario = new Scenario(new Point(0, 161), new Rectangle(0, 0, 20, 20), new List<thing>(), 0, 3, new Canvas(), null);
            scenario.add_monster += new Scenario.scen_delegate(m => released.Add(m));
            scenario.level_started += new Scenario.scen_delegate_start_level(() => started++);
            // A tick before start_game releases nothing and starts no level.
            scenario.tick();
            Assert.Equal(0, started);
            scenario.start_game();
            while (released.Count < 127) scenario.tick();
            // GroupBy keeps kinds in order of first release: the first round of ten levels
            // releases 126 monsters of ten kinds, each level's fifth kind counted 2 or 4.
            Assert.Equal(new[] { 10, 10, 10, 10, 2, 20, 20, 20, 20, 4 }, released.Take(126).GroupBy(m => m.Key).Select(g => g.Count()));
            Assert.Equal(image_key.spider, released[0].Key);
            Assert.Equal(image_key.boulder_monster_monster, released[125].Key);
            Assert.Equal(30, released[0].Life);
            // Release 126 opens the second round; its spider has 45 life against the first round's
            // 30.
            Assert.Equal(45, released[126].Life);
            Assert.Equal(10, scenario.Stage);
            Assert.Equal(11, started);
            // Stages stop at 200, which is 20 rounds of 126 releases; further ticks release
            // nothing, but add_next_monster still releases one more, a spider.
            for (int i = 0; i < 100000 && scenario.Stage < 200; i++) scenario.tick();
            Assert.Equal(200, scenario.Stage);
            Assert.Equal(20 * 126, released.Count);
            for (int i = 0; i < 100; i++) scenario.tick();
            Assert.Equal(20 * 126, released.Count);
            scenario.add_next_monster();
            Assert.Equal(image_key.spider, released.Last().Key);
        }
    }
}
