/*
 * Animator state behaviour that passes animation state changes on to an IAController. Entering an
 * animator state switches the controller to EnterStateId, and leaving it switches to ExitStateId.
 * The enum's 0 value means no switch.
 */
using UnityEngine;

namespace Gameplay
{
    public class AnimatorBehaviour : StateMachineBehaviour
    {
        public enum EAnimationId
        {
            Undefined,
            Hit,
            Die,
            Attack
        }

        public GameData.EIAState EnterStateId;

        public GameData.EIAState ExitStateId;

        public IAController IAControllerRef;

        /// <summary>
        /// Finds the IAController on this object or a parent on first use, then caches it for later
        /// callbacks.
        /// </summary>
        private IAController GetIAController(Animator animator)
        {
            if (IAControllerRef == null)
            {
                IAControllerRef = animator.gameObject.GetComponentInParent<IAController>();
            }
            return IAControllerRef;
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (EnterStateId == 0)
            {
                return;
            }
            GetIAController(animator).ChangeState(EnterStateId);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (ExitStateId == 0)
            {
                return;
            }
            GetIAController(animator).ChangeState(ExitStateId);
        }
    }
}
