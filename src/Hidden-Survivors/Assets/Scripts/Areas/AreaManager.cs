/*
 * Tracks which area objects the player can use. Every registered area sits in a dictionary by
 * WorldObjectId. At most one non-dynamic area is active and drives the highlight, overlay and
 * interact button. Dynamic areas the player stands in are kept in a list whose newest entry
 * receives OnMoveOn once enough steps pass. Start waits for the main scene and the closest world
 * part before publishing its initialized message.
 */
using SpriteGlow;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AreaManager : MonoSingleton<AreaManager> {

    [SerializeField]
    private List<AreaInteractable> activeDynamicInteractable = new List<AreaInteractable>();

    [SerializeField]
    private AreaInteractable activeInteractable;
    public Dictionary<WorldObjectId, AreaInteractable> areas = new Dictionary<WorldObjectId, AreaInteractable>();

    /// <summary>
    /// Glow currently attached to the highlighted area, so it can be destroyed before another is
    /// added.
    /// </summary>
    private SpriteGlowEffect sge;

    private void Awake() {
        // Covers the screen with black unless the large loading window is already showing.
        if (!MonoSingleton<BasicUI>.Instance.largeLoadingWindow.activeSelf) {
            MonoSingleton<BasicUI>.Instance.showBlack();
        }
    }


    private void FixedUpdate() {
        if (MonoSingleton<CharacterMovement>.Instance.IsMoving) {
            MonoSingleton<CharacterMovement>.Instance.StepsSinceStart++;

            if (activeDynamicInteractable.Count > 0) {
                // Dynamic-fight steps count only while at least one dynamic area is active.
                MonoSingleton<CharacterMovement>.Instance.StepsSinceDynamicFight++;
            }
        }

        // Once past the threshold, OnMoveOn is called on every fixed step the player keeps moving,
        // until the area leaves the list.
        if (MonoSingleton<CharacterMovement>.Instance.IsMoving &&
                MonoSingleton<CharacterMovement>.Instance.StepsSinceDynamicFight > GameConstants.StepsNeededBeforeDynamicFightCanStartThreshold
                && activeDynamicInteractable.Count > 0) {

            activeDynamicInteractable[activeDynamicInteractable.Count - 1].OnMoveOn();
        }
    }

    public void RegisterArea(AreaInteractable area) {
        // The first registration for an id wins; later ones are logged and ignored.
        if (areas.ContainsKey(area.id)) {
            Debug.LogWarning("This area is already registred " + area.id + " " + area.name);
            return;
        }
        areas.Add(area.id, area);
    }

    internal void UnRegisterArea(AreaInteractable area) {
        if (areas.ContainsKey(area.id)) {
            areas.Remove(area.id);
        }
    }

    internal void AddActiveDynamicInteractable(AreaInteractable areaInteractable) {
        // Non-dynamic areas are silently ignored here.
        if (areaInteractable.IsDynamic) {
            activeDynamicInteractable.Add(areaInteractable);
        }
    }

    public AreaInteractable GetActiveInteractable() {
        return activeInteractable;
    }

    public void Start() {
        StopCoroutine(WaitForFirstWorldPartsToLoad());
        StartCoroutine(WaitForFirstWorldPartsToLoad());
    }


    private IEnumerator WaitForFirstWorldPartsToLoad() {
        H.print("WaitForFirstWorldPartsToLoad");
        var scene = SceneManager.GetSceneByName("mainscene");
        // GetSceneByName gives an invalid scene with buildIndex -1 while that part isn't loaded,
        // so the name is resolved again in the loop.
        var closestScene = SceneManager.GetSceneByName(WorldSceneLoader.GetClosestWorldPartAtLoad());

        float totalWait = 0;
        bool failSafeLongLoading = false;

        while (true) {
            // Time spent waiting for the main scene is not counted toward the 20-second limit.
            while (!scene.isLoaded) {
                yield return new WaitForSeconds(0.15f);
            }

            if (closestScene.buildIndex == -1) {
                closestScene = SceneManager.GetSceneByName(WorldSceneLoader.GetClosestWorldPartAtLoad());
            }

            if ((closestScene.buildIndex != -1 && closestScene.isLoaded) || failSafeLongLoading) {
                MessageHub.Publish(new TinyAreaManagerInitializedMessage());
                break;
            }

            yield return new WaitForSeconds(0.3f);
            totalWait = totalWait + 0.3f;
            // After about 67 waits of 0.3s the limit is passed and the next pass publishes the
            // message even without the world part.
            if (totalWait > 20) {
                H.print("totalWait>20, failsafe exit!");
                failSafeLongLoading = true;
            }
        }
    }

    public AreaInteractable FetchArea(WorldObjectId id) {

        // None never maps to an area; TryFetchArea is the variant that just returns null for an
        // unknown id.
        if (id == WorldObjectId.None) {
            return null;
        }

        if (!areas.ContainsKey(id)) {
            if (areas != null) {
                foreach (var area in areas) {
                    H.print(area.Key + " : " + area.Value.name);
                }
            } else {
                H.print("Areas is null!");
            }
            // For an unknown id, the registered areas are printed and the editor is paused before
            // indexing.
            Debug.Break();
        }
        return areas[id];
    }

    public AreaInteractable TryFetchArea(WorldObjectId id) {
        if (!areas.ContainsKey(id)) {
            return null;
        }
        return areas[id];
    }

    public bool HasActiveInteractable() {
        return activeInteractable != null;
    }

    public bool ShowInterActbuttonForActiveInteractable() {
        return activeInteractable !=null && activeInteractable.ShowInteractionButton();
    }

    public void SetActiveInteractable(AreaInteractable ai) {
        // Dynamic areas never become the active one.
        if (!ai.IsDynamic) {
            activeInteractable = ai;
            // The area stays active even when its button is hidden; only the highlight, overlay
            // and button wait on the check.
            if (ShowInterActbuttonForActiveInteractable()) {
                var type = activeInteractable.GetOverlayType();
                addHighlight(activeInteractable);
                MonoSingleton<Hud>.Instance.AddTextOverlayInteraction(ai.GetOverlayName(), ai.transform, type);
                MonoSingleton<Hud>.Instance.SetInteractButton(true,"Interact");
            }
        }
    }

    private void addHighlight(AreaInteractable ai) {
        var SpriteRend = ai.GetComponent<SpriteRenderer>();
        // Areas without a sprite get no glow, and any previous glow is left alone.
        if (SpriteRend == null || SpriteRend.sprite == null) {
            return;
        }
        removeHighlight();

        // Reads activeInteractable rather than ai; SetActiveInteractable assigns it to ai just
        // before calling.
        var glow = activeInteractable.gameObject.AddComponent<SpriteGlowEffect>();
        if (glow == null) {
            return;
        }
        sge = (SpriteGlowEffect)glow;
        sge.GlowColor = H.hexStringToColor("FFFFFF32");
        sge.GlowBrightness = 1.8f;
        sge.OutlineWidth= 1;
        sge.AlphaThreshold = 0.02f;
        sge.DrawOutside = true;
    }

    public void removeHighlight() {
        try {
            if (sge != null) {
                UnityEngine.Object.Destroy(sge);
            }
        } catch (Exception) {
            Debug.LogWarning("Could not find SpriteGlowEffect to remove. This should not happen. Darn.");
        }
    }

    public void ResetActiveInteractable(AreaInteractable ai) {
        // Only clears when the caller is the current area, so leaving an older area does not clear
        // a newer one.
        if (activeInteractable == ai) {
            activeInteractable = null;
            MonoSingleton<Hud>.Instance.CleanUpInteractIndications();
            MonoSingleton<Hud>.Instance.SetInteractButton(false,string.Empty);
        }
    }

    public void ForceResetActiveInteractableIfDisabled() {
        if (activeInteractable ==null) { return; }
        if (!activeInteractable.gameObject.activeInHierarchy) {
            ForceResetActiveInteractable();
        }
    }

    public void ForceResetActiveInteractable() {
        ResetActiveInteractable(activeInteractable);
    }

    internal void ResetActiveDynamicInteractable(AreaInteractable ai) {
        if (ai == null || ai.gameObject == null) {
            return;
        }

        // Unity's overloaded equality treats destroyed objects as null, so these passes purge
        // stale entries before names are compared.
        activeDynamicInteractable.RemoveAll(x => x == null);
        activeDynamicInteractable.RemoveAll(x => x.gameObject == null);
        // Matches by GameObject name, so different objects sharing that name are removed as well.
        activeDynamicInteractable.RemoveAll(x => x.gameObject.name == ai.gameObject.name);
    }

    internal void ResetActiveDynamicInteractable(WorldObjectId id) {
        activeDynamicInteractable.RemoveAll(x => x.id == id);
    }

    public void InteractWithActiveInteractable() {
        // No interaction while the victory view is open, with no active area, or while its button
        // is hidden.
        if (MonoSingleton<ViewManager>.Instance.IsActive(ViewType.Victory)) { return; }

        if (activeInteractable == null) { return; }

        if (!ShowInterActbuttonForActiveInteractable()) {
            return;
        }
        InteractWithInteractable(activeInteractable);
    }

    public void InteractWithInteractable(AreaInteractable interactable) {
        Hud.Instance.ToogleButtons(false);
        if (interactable is TalkArea) {
            // Talk areas also block HUD button toggling until their interaction finishes.
            Hud.Instance.blockToogeling = true;
        }
        interactable.OnInteract(() => {
            Hud.Instance.blockToogeling = false;
            Hud.Instance.ToogleButtons(true);

            // Requirements may have changed during the interaction, so the indication and button
            // are removed if the active area no longer qualifies.
            if (!ShowInterActbuttonForActiveInteractable()) { //special case!
                Hud.Instance.CleanUpInteractIndications();
                Hud.Instance.SetInteractButton(false,string.Empty);
            }
        });


    }

}
