// A stand-in for the Rewired input plug-in: not Rewired itself. Players read the Unity engine
// stand-in's input state under each action's name ("Move Horizontal", "Jump", ...).
using System.Collections.Generic;

namespace Rewired {

    public static class ReInput {

        static readonly PlayerHelper helper = new PlayerHelper();

        // The input manager is always ready here: there is no Rewired Input Manager object to wait for.
        public static bool isReady { get { return true; } }

        public static PlayerHelper players { get { return helper; } }

        public class PlayerHelper {
            readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            public Player GetPlayer(int playerId) {
                Player player;
                if (!byId.TryGetValue(playerId, out player)) {
                    player = new Player(playerId);
                    byId[playerId] = player;
                }
                return player;
            }
        }
    }
}
