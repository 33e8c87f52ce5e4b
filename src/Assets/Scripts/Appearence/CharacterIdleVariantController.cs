/*
 * Randomly plays idle variant animations. Each variant gets its own repeating coroutine that waits
 * intervalSeconds and rolls a number. If the roll is below the variant's probability and the
 * character stands in combat idle, the coroutine fires the variant's trigger and type parameter.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterAnimationController))]
public class CharacterIdleVariantController : MonoBehaviour
{
    private const string CombatIdle = "CombatIdle";
    private CharacterAnimationController animationController;
    private CharacterAppearanceController appearanceController;	
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    void Awake()
    {
        animationController = transform.GetComponent<CharacterAnimationController>();
        appearanceController = transform.GetComponent<CharacterAppearanceController>();
    }

    [System.Serializable]
    public class IdleVariant
    {
        public string trigger;
        public string triggerTypeKey;
        [Range(0, 10)]
        public int triggerType;
        [Range(1, 60)]
        public int intervalSeconds;
        [Range(0, 100)]
        public int probability;
    }

    public IdleVariant[] variants;

    void OnEnable()
    {
        initIdleVariants();
    }

    void initIdleVariants()
    {
        foreach (IdleVariant iv in variants)
        {
            StartCoroutine(idleVariantChecker(iv));
        }
    }

    /// <summary>
    /// Each pass starts a fresh coroutine for the next one, so a variant keeps checking
    /// indefinitely. Example: probability 25 fires on draws below 25.
    /// </summary>
    IEnumerator idleVariantChecker(IdleVariant iv)
    {
        yield return new WaitForSeconds(iv.intervalSeconds);
        int randomNumber = H.RangeRandom(0, 100);
        if (randomNumber < iv.probability && shouldTriggerIdleAnimations())
        {
            animationController.animator.SetTrigger(iv.trigger);
            animationController.animator.SetInteger(iv.triggerTypeKey, iv.triggerType);
        }
        StartCoroutine(idleVariantChecker(iv));
    }

    bool shouldTriggerIdleAnimations()
    {
        // Requires an item in the left hand, a visible character, and animator layer 0 in the
        // CombatIdle state.
        return Singleton<Character>.Instance.characterEquipment.HasAnythingEquipped(ItemSlotType.HandLeft) && !appearanceController.isHidden && animationController.animator.GetCurrentAnimatorStateInfo(0).IsName(CombatIdle);
    }
}
