/*
 * Finds the Elevator on entering the animator state and asks it to choose and load the next scene
 * on exit.
 */
using UnityEngine;

public class CameraAnimation : StateMachineBehaviour
{

    Elevator elevator;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        elevator = FindObjectOfType<Elevator>();

    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        elevator.DecideNextScene();
    }
}
