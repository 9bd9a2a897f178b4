/*
 * Keeps one player's gold, lives and role; setting Gold or Lifes raises nothing by itself, and
 * only an explicit update_visual call tells the handler of the static update_player_visual event
 * to redraw.
 */
namespace SilverlightApplication3
{
    public enum player_type { player_solo, player_tower, player_monster, player_observer }

    public enum game_state { start, running, end }

    public enum level_status { end }

    /// <summary>
    /// The player's gold and lives. update_visual tells the status line, through the static
    /// update_player_visual, that they changed.
    /// </summary>
    public class player
    {
        public delegate void player_status_changed();
        /// <summary>
        /// Static, so one handler hears from every player instance.
        /// </summary>
        public static event player_status_changed update_player_visual;

        int gold = 50;
        /// <summary>
        /// Starts at 20; is_dead holds at zero or below, so a loss that overshoots to -2 still
        /// counts as dead.
        /// </summary>
        int lifes = 20;
        player_type _player_type;

        public player(player_type player_type_in)
        {
            _player_type = player_type_in;
        }

        public int Gold { get { return gold; } set { gold = value; } }
        public int Lifes { get { return lifes; } set { lifes = value; } }
        public player_type Player_type { get { return _player_type; } set { _player_type = value; } }

        public bool is_dead()
        {
            return lifes <= 0;
        }

        public void update_visual()
        {
            if (update_player_visual != null) update_player_visual();
        }
    }
}
