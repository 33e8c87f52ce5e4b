/*
 * Reveals a hidden pillar and starts its guard fight once the player has stayed inside the area
 * for six seconds while the required quest is active. The reveal records pillarWorldEvent on the
 * character, so it happens once, and Start shows the pillar in later scenes. The timed steps use
 * Invoke with method names as strings, so renaming WaitDone, SetActive or StartPillarFight breaks
 * them without a compile error.
 */
using UnityEngine;

public class HiddenPillarArea : AreaInteractable
{
    public ParticleSystem system;
    public ParticleSystem system2;
    public GameObject pillar;
    public WorldEventId pillarWorldEvent;
    bool isOn;
    int _waitTime = 6;

    public void Start()
    {
        if (Character.Instance.HasWorldEvent(pillarWorldEvent))
        {
            pillar.SetActive(true);
        } else
        {
            pillar.SetActive(false);
        }
    }
    public override void OnEnter()
    {
        // Re-entering restarts the wait instead of queueing a second one.
        CancelInvoke("WaitDone");
        isOn = true;
        Invoke("WaitDone", _waitTime);
    }

    public override void OnExit()
    {
        isOn = false;
    }

    public void WaitDone()
    {
        // While any view is open, the check is retried after 3 seconds (6 / 2 in integer
        // division).
        if (ViewManager.Instance.ViewCount()!=0)
        {
            Invoke("WaitDone", _waitTime/2);
            return;
        }
        if (!requirment.IsActiveRequiredQuestActive())
        {
            return;
        }

        // isOn is false if the player left during the wait; in that case nothing happens and no
        // retry is scheduled.
        if (isOn)
        {
            if (Character.Instance.HasWorldEvent(pillarWorldEvent))
            {
                return;
            }
            Hud.Instance.ToogleButtons(false);
            pillar.GetComponent<Collider2D>().enabled = false;
            Invoke("SetActive", 0.5f);
            system.Play();
            system2.Play();
            Hud.Instance.AddTextOverlay("Eram quod es, eris quod sum", transform);
            Character.Instance.AddEvent(new WorldEvent(pillarWorldEvent, WorldEventStatus.Yes));
            Invoke("StartPillarFight", 6f);
        }
    }

    void SetActive()
    {
        pillar.SetActive(true);
    }
    public void StartPillarFight()
    {
        FightInitializer.StartFight(GetEnemyEnumFromForPillar(), this);
    }

    public EnemyEnum GetEnemyEnumFromForPillar()
    {
        switch (pillarWorldEvent)
        {
            case WorldEventId.ShowPillar1:
                return EnemyEnum.PILLARGUARD_1;
            case WorldEventId.ShowPillar2:
                return EnemyEnum.PILLARGUARD_2;
            case WorldEventId.ShowPillar3:
                return EnemyEnum.PILLARGUARD_3;
            case WorldEventId.ShowPillar4:
                return EnemyEnum.PILLARGUARD_4;
            case WorldEventId.ShowPillar5:
                return EnemyEnum.PILLARGUARD_5;
            case WorldEventId.ShowPillar6:
                return EnemyEnum.PILLARGUARD_6;

        }

        // Any other event falls back to the first guard.
        return EnemyEnum.PILLARGUARD_1;
    }

}
