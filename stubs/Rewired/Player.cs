// A stand-in for the Rewired input plug-in: not Rewired itself. Every player reads the one input
// state that the host feeds through the engine stand-in, by action name.
namespace Rewired {

    public class Player {

        public readonly int id;

        public Player(int id) {
            this.id = id;
        }

        public float GetAxis(string actionName) {
            return UnityEngine.Input.GetAxis(actionName);
        }

        public bool GetButton(string actionName) {
            return UnityEngine.Input.GetButton(actionName);
        }

        public bool GetButtonDown(string actionName) {
            return UnityEngine.Input.GetButtonDown(actionName);
        }

        public bool GetButtonUp(string actionName) {
            return UnityEngine.Input.GetButtonUp(actionName);
        }
    }
}
