/*
 * Funnels every registered trigger's hit event into one event, so listeners subscribe here and not
 * on each trigger.
 */
using System;

public class TutorialTriggerManager : Singleton<TutorialTriggerManager>
{
    public event Action<TutorialTrigger> TutorialTriggerWasHitByPlayerEvent;

    public void RegisterTrigger(TutorialTrigger newTrigger)
    {
        //give central location to register for a tutorial trigger event
        newTrigger.TutorialTriggerWasHitByPlayerEvent += trigger =>
        {
            if (TutorialTriggerWasHitByPlayerEvent != null)
            {
                TutorialTriggerWasHitByPlayerEvent(trigger);
            }
        };
    }
}
