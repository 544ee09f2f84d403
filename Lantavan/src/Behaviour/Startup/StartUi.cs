/*
 * When the scene starts, this applies the framerate target, initializes the audio controller, and
 * then fades the UI state machine into its initial state.
 */
using UnityEngine;

namespace Behaviour.Startup
{
  public class StartUi : MonoBehaviour
  {

    // Use this for initialization
    private void Start()
    {
    	FramerateTarget.ApplyTarget();
      AudioController.Instance.Init();
      UserInterface.System.StateMachine.FadeNewState(new UserInterface.States.InitState());
    }

  }

}
