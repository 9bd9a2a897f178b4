/*
 * Runs the side panel that describes whatever the player has picked: a tower or monster offered
 * for purchase, a placed tower that can be sold or upgraded, or a monster on the board. The show_
 * methods fill five description labels, four upgrade labels and a small preview image on the
 * canvas passed in; the placed-tower and board-monster views also store the selection in th.
 * update_visual re-runs the matching show_ method for th so the stats stay current, and the sell
 * and upgrade buttons act on th, change the player's gold and refresh the player's display.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Net.Sockets;
using System.Windows.Controls.Primitives;

namespace SilverlightApplication3
{
    public class selection_presenter
    {

        /// <summary>
        /// Holds the gold that selling and upgrading add to or take from.
        /// </summary>
        player _player;
        ////////////////////COMPONENTS//////////////////////
        Canvas presenter_canv = new Canvas();

        //desplay description of units thats need to buy or upgrade and other description / previews///
        TextBlock description_label1 = new TextBlock();
        TextBlock description_label2 = new TextBlock();
        TextBlock description_label3 = new TextBlock();
        TextBlock description_label4 = new TextBlock();
        TextBlock description_label5 = new TextBlock();

        //description of upgrade///
        TextBlock upgrade_label1 = new TextBlock();
        TextBlock upgrade_label2 = new TextBlock();
        TextBlock upgrade_label3 = new TextBlock();
        TextBlock upgrade_label4 = new TextBlock();

        Button B_sell = new Button();
        Button B_upgrade = new Button();
        

        Image thing_image = new Image();
        /// <summary>
        /// The current selection that the buttons and update_visual act on; it is null when nothing
        /// is selected. Buy previews do not change it.
        /// </summary>
        thing th = null;
        

        /// <summary>
        /// Labels and buttons are positioned once here at fixed canvas offsets and added to the
        /// given canvas; later calls only change their text, visibility and image. Both buttons
        /// start collapsed until a placed tower is shown.
        /// </summary>
        public selection_presenter(Canvas presenter_canv_in,player player_in)
        {
            presenter_canv = presenter_canv_in;
            _player = player_in;

            B_sell.Height = 20;
            B_sell.Width = 80;
            B_sell.SetValue(Canvas.LeftProperty, (double)(5));
            B_sell.SetValue(Canvas.TopProperty, (double)(270));
            B_sell.Opacity = 0.8;
            B_sell.Background = new SolidColorBrush(Colors.Gray);
            B_sell.Click += new RoutedEventHandler(B_sell_thing);
            B_sell.Visibility = Visibility.Collapsed;
            B_sell.FontSize = 10;
            B_sell.Content = "sell";

            B_upgrade.Height = 20;
            B_upgrade.Width = 80;
            B_upgrade.Content = "Upgrade";
            B_upgrade.SetValue(Canvas.LeftProperty, (double)(5));
            B_upgrade.SetValue(Canvas.TopProperty, (double)(130));
            B_upgrade.Opacity = 0.8;
            B_upgrade.Background = new SolidColorBrush(Colors.Gray);
            B_upgrade.Click += new RoutedEventHandler(B_upgrade_thing);
            B_upgrade.Visibility = Visibility.Collapsed;
            B_upgrade.FontSize = 10;

            Color blue = Color.FromArgb(255, 200, 200, 255);
            Color red = Color.FromArgb(255, 255, 200, 200);
            Color dark_blue = Color.FromArgb(255, 0, 70, 230);
            Color ware = Color.FromArgb(255, 200, 255, 200);

            // Description rows sit 18 pixels apart starting at top 5. Upgrade rows start at 160
            // and sit 20 apart, between the upgrade button at 130 and the sell button at 270.
            description_label1.SetValue(Canvas.LeftProperty, (double)(5));
            description_label1.SetValue(Canvas.TopProperty, (double)(5));
            description_label1.Foreground = new SolidColorBrush(ware);
            description_label1.FontWeight = FontWeights.Thin;

            description_label2.SetValue(Canvas.LeftProperty, (double)(5));
            description_label2.SetValue(Canvas.TopProperty, (double)(23));
            description_label2.Foreground = new SolidColorBrush(ware);
            description_label2.FontWeight = FontWeights.Thin;

            description_label3.SetValue(Canvas.LeftProperty, (double)(5));
            description_label3.SetValue(Canvas.TopProperty, (double)(41));
            description_label3.Foreground = new SolidColorBrush(ware);

            description_label4.SetValue(Canvas.LeftProperty, (double)(5));
            description_label4.SetValue(Canvas.TopProperty, (double)(59));
            description_label4.Foreground = new SolidColorBrush(Colors.Black);

            description_label5.SetValue(Canvas.LeftProperty, (double)(5));
            description_label5.SetValue(Canvas.TopProperty, (double)(77));
            description_label5.Foreground = new SolidColorBrush(Colors.Orange);


            upgrade_label1.SetValue(Canvas.LeftProperty, (double)(5));
            upgrade_label1.SetValue(Canvas.TopProperty, (double)(160));
            upgrade_label1.Foreground = new SolidColorBrush(ware);

            upgrade_label2.SetValue(Canvas.LeftProperty, (double)(5));
            upgrade_label2.SetValue(Canvas.TopProperty, (double)(180));
            upgrade_label2.Foreground = new SolidColorBrush(ware);

            upgrade_label3.SetValue(Canvas.LeftProperty, (double)(5));
            upgrade_label3.SetValue(Canvas.TopProperty, (double)(200));
            upgrade_label3.Foreground = new SolidColorBrush(ware);

            upgrade_label4.SetValue(Canvas.LeftProperty, (double)(5));
            upgrade_label4.SetValue(Canvas.TopProperty, (double)(220));
            upgrade_label4.Foreground = new SolidColorBrush(Colors.Orange);

            presenter_canv.Children.Add(description_label1);
            presenter_canv.Children.Add(description_label2);
            presenter_canv.Children.Add(description_label3);
            presenter_canv.Children.Add(description_label4);
            presenter_canv.Children.Add(description_label5);

            presenter_canv.Children.Add(upgrade_label1);
            presenter_canv.Children.Add(upgrade_label2);
            presenter_canv.Children.Add(upgrade_label3);
            presenter_canv.Children.Add(upgrade_label4);


            // Added before the buttons, so the buttons draw above the image.
            presenter_canv.Children.Add(thing_image);
            

            presenter_canv.Children.Add(B_upgrade);
            presenter_canv.Children.Add(B_sell);

        }
        //when user click upgrade, pay and upgrade the selected tower//
        private void B_upgrade_thing(object sender, RoutedEventArgs e)
        {
            // The upgrade button is made visible only in show_tower_to_upgrade, which also stores
            // that tower in th, so th is a tower when this runs.
            if (th != null)
            {
                // The player needs at least Cost_next gold. With 100 gold and Cost_next 60, 40
                // gold remains and the tower upgrades; with 50 gold nothing happens.
                if((_player.Gold - th.Cost_next) >= 0)
                {
                    _player.Gold -= (th.Cost_next);
                    _player.update_visual();
                    th.upgrade_thing();
                    // Raised after the upgrade, so listeners see the new stats.
                    tower_upgraded((tower)th);
                }
            }
        }

        public event visual_delegate tower_upgraded;
        public delegate void visual_delegate(tower t);

        //when user click sell tower on mouse_down//
        private void B_sell_thing(object sender, RoutedEventArgs e)
        {
            if (th != null)
            {
                // A disabled tower has already been sold, so it cannot be sold twice.
                if (th.Enabled)
                {
                    // The refund is worth minus the sell fine and may be negative; the sale goes
                    // ahead only if gold stays at zero or above. For example, 20 gold with worth
                    // 50 and fine 10 ends at 60.
                    if ((_player.Gold+th.get_worth()- th.Sell_fine) >= 0)
                    {
                        _player.Gold += (th.get_worth()- th.Sell_fine);
                        // Disabling marks the tower as sold; the selection is then dropped and the
                        // panel blanked.
                        th.Enabled = false;
                        th = null;
                        _player.update_visual();
                        clear_canv();
                    }
                }
            }
            
        }

        /// <summary>
        /// Blanks every label, hides both buttons and hides the preview by clipping it to an empty
        /// rectangle instead of removing it from the canvas. th is left unchanged.
        /// </summary>
        private void clear_canv()
        {
            description_label1.Text = "";
            description_label2.Text = "";
            description_label3.Text = "";
            description_label4.Text = "";
            description_label5.Text = "";

            upgrade_label1.Text = "";
            upgrade_label2.Text = "";
            upgrade_label3.Text = "";
            upgrade_label4.Text = "";

            B_sell.Visibility= Visibility.Collapsed;
            B_upgrade.Visibility = Visibility.Collapsed;

            RectangleGeometry g = new RectangleGeometry();
            g.Rect = new Rect(0, 0, 0, 0);     
           
            thing_image.Clip = g;
        }

        //when user select to buy a tower//
        public void show_tower_to_buy(tower t)
        {
            B_upgrade.Visibility= Visibility.Collapsed;

            if(t!= null)
            {
                description_label1.Text = "Damage : " + t.Damage;
                description_label2.Text = "Range : " + t.Range;
                description_label3.Text = "Releoad time : " + t.Ticks_to_update;
                description_label4.Text = "Uniqueness : " + t.Describe;
                description_label5.Text = "Cost : " + t.Cost;


                // The preview copies the source and size of the unit's own image.
                thing_image.Source = t.visual.Source;
                thing_image.Width = t.visual.Width;
                thing_image.Height = t.visual.Height;

                RectangleGeometry rg = new RectangleGeometry();
                // The image is clipped to a square, from its left edge, as wide as the image is
                // tall; with a wider image only that left square shows.
                rg.Rect = new Rect(0, 0, t.visual.Height, t.visual.Height);
                thing_image.Clip = rg;

                // Scales that square to 30 pixels: a 60-pixel-high image gets 0.5. ScaleY uses
                // thing_image.Height, which was just set to the same height, so both factors
                // match.
                ScaleTransform st = new ScaleTransform { ScaleX = 30.0 / t.visual.Height, ScaleY = 30.0 / thing_image.Height, CenterX = 0, CenterY = 0 };

                thing_image.SetValue(Canvas.LeftProperty, (double)(10));
                thing_image.SetValue(Canvas.TopProperty, (double)(93));
                // Stretch.None keeps the image at its own pixel size, so the transform alone sets
                // its shown size.
                thing_image.Stretch = System.Windows.Media.Stretch.None;
                thing_image.RenderTransform = st;



            }
        }
        /// <summary>
        /// Shows the same preview as show_tower_to_buy, with life, armor and cost in the first
        /// three rows and the image a little higher; th is not changed.
        /// </summary>
        public void show_monster_to_buy(monster m)
        {
            B_upgrade.Visibility = Visibility.Collapsed;

            if (m != null)
            {
                description_label1.Text = "life : " + m.Life;
                description_label2.Text = "armor : " + m.Armor;   
                description_label3.Text = "Cost : " + m.Cost;

                thing_image.Source = m.visual.Source;
                thing_image.Width = m.visual.Width;
                thing_image.Height = m.visual.Height;

                RectangleGeometry rg = new RectangleGeometry();
                rg.Rect = new Rect(0, 0, m.visual.Height, m.visual.Height);
                thing_image.Clip = rg;

                ScaleTransform st = new ScaleTransform { ScaleX = 30.0 / m.visual.Height, ScaleY = 30.0 / thing_image.Height, CenterX = 0, CenterY = 0 };

                thing_image.SetValue(Canvas.LeftProperty, (double)(10));
                thing_image.SetValue(Canvas.TopProperty, (double)(80));
                thing_image.Stretch = System.Windows.Media.Stretch.None;
                thing_image.RenderTransform = st;
            }
        }

        //when user select to upgrade a tower//
        public void show_tower_to_upgrade(tower t)
        {
            // Shows an enabled tower's stats, its sell price and, when it can be upgraded, the
            // next level's stats, and makes it the selection. A null tower leaves the panel as it
            // is.
            if (t != null)
            {
                if (t.Enabled)
                {
                    B_sell.Visibility = Visibility.Visible;
                    // The button text shows the same amount that B_sell_thing adds to the player's
                    // gold.
                    B_sell.Content = "Sell for : " + (t.get_worth()- t.Sell_fine).ToString();

                    if (t.upgradeable)
                    {
                        B_upgrade.Visibility = Visibility.Visible;

                        upgrade_label1.Text = "Damage : " + t.Damage_next;
                        upgrade_label2.Text = "Range : " + t.Range_next;
                        upgrade_label3.Text = "Releoad time : " + t.Ticks_to_update_next;
                        upgrade_label4.Text = "Cost : " + t.Cost_next;

                    }
                    else
                    {
                        B_upgrade.Visibility = Visibility.Collapsed;

                        upgrade_label1.Text = "";
                        upgrade_label2.Text = "";
                        upgrade_label3.Text = "";
                        upgrade_label4.Text = "";

                    }

                    description_label1.Text = "Damage : " + t.Damage;
                    description_label2.Text = "Range : " + t.Range;
                    description_label3.Text = "Releoad time : " + t.Ticks_to_update;
                    // Clears the row that holds the uniqueness text in the buy view.
                    description_label4.Text = "";


                    thing_image.Source = t.visual.Source;
                    thing_image.Width = t.visual.Width;
                    thing_image.Height = t.visual.Height;

                    RectangleGeometry rg = new RectangleGeometry();
                    rg.Rect = new Rect(0, 0, t.visual.Height, t.visual.Height);
                    thing_image.Clip = rg;

                    ScaleTransform st = new ScaleTransform { ScaleX = 30.0 / t.visual.Height, ScaleY = 30.0 / thing_image.Height, CenterX = 0, CenterY = 0 };

                    thing_image.SetValue(Canvas.LeftProperty, (double)(10));
                    thing_image.SetValue(Canvas.TopProperty, (double)(90));
                    thing_image.Stretch = System.Windows.Media.Stretch.None;
                    thing_image.RenderTransform = st;

                    // Stored last, so th is the tower whose stats are now on screen.
                    th = t;
                }
                else
                {
                    B_sell.Visibility = Visibility.Collapsed;
                    // A sold tower leaves nothing to show or upgrade; update_visual then drops it.
                    clear_canv();
                    // Keeping the disabled tower in th lets update_visual see Enabled false.
                    th = t;
                }


            }
        }

        //if user click on a mosnter//
        public void show_monster_onboard(monster m)
        {
            B_upgrade.Visibility = Visibility.Collapsed;
            B_sell.Visibility = Visibility.Collapsed;
            
            // Clearing first removes the upgrade rows and the fifth row left over from a tower
            // view, which this view does not overwrite.
            clear_canv();
            

            if(m!= null)
            {
                description_label1.Text = m.Describe;
                description_label2.Text = "life : " + m.Life;
                description_label3.Text = "armor : " + m.Armor;
                description_label4.Text = "reward : " + m.Gold_price;

                thing_image.Source = m.visual.Source;
                thing_image.Width = m.visual.Width;
                thing_image.Height = m.visual.Height;

                RectangleGeometry rg = new RectangleGeometry();
                rg.Rect = new Rect(0, 0, m.visual.Height, m.visual.Height);
                thing_image.Clip = rg;

                ScaleTransform st = new ScaleTransform { ScaleX = 30.0 / m.visual.Height, ScaleY = 30.0 / thing_image.Height, CenterX = 0, CenterY = 0 };

                thing_image.SetValue(Canvas.LeftProperty, (double)(10));
                thing_image.SetValue(Canvas.TopProperty, (double)(80));
                thing_image.Stretch = System.Windows.Media.Stretch.None;
                thing_image.RenderTransform = st;

                // Selecting a monster makes update_visual refresh its life and armor on later
                // calls; neither button is shown for it.
                th = m;

            }
        }

        public bool is_a_monster(image_key key)
        {
            // This depends on the order of the image_key enum: every key from spider through
            // boulder_monster_monster inclusive counts as a monster, and any key outside that
            // range is treated as a tower.
            if (key >= image_key.spider && key <= image_key.boulder_monster_monster)
                return true;
            else
                return false;
           
        }

        //update description with current unit//
        public void update_visual()
        {
            // Re-shows th with its current values. For example, a tower sold elsewhere has Enabled
            // false, so show_tower_to_upgrade clears the panel, th is set to null below, and the
            // next call goes to clear_canv.
            if (th != null)
            {
                if (is_a_monster(th.Key))
                {
                    show_monster_onboard((monster)th);
                }
                else
                {
                     show_tower_to_upgrade((tower)th);
                }
                // Dropping a disabled unit after showing it means it is not shown again on later
                // refreshes.
                if (th.Enabled == false)
                    th = null;
            }
            else
            {
                clear_canv();
            }
            


        }


    }
}
