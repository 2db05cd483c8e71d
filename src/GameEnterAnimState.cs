/*
 * When an animator state exits, runs the Click_Push hint if GameMgr's autoUseHint is set.
 */
using UnityEngine;

public class GameEnterAnimState : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(Singleton<GameMgr>.Instance.autoUseHint)
        { 
            Singleton<GameMgr>.Instance.DoHint("Click_Push");
        }
    }
}
