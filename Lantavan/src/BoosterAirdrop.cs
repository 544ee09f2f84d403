/*
 * Runs the airdrop booster as a coroutine. Enabling the singleton locks control input, shows the
 * booster pane and starts CreationEffect. That coroutine waits for the board to settle, drops
 * three simple bombs one after another on random non-matching simple chips, destroys those still
 * present, waits again and restores the game pane. Setting enabled to false at the end runs
 * OnDisable, which stops the coroutine and gives input back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UserInterface.States;

public class BoosterAirdrop : Booster<BoosterAirdrop>
{
    private const int _AMOUNT = 3;

    private IEnumerator _running;
    private bool _oddRun;

    // Chips to call cast away later.
    private List<Chip> _spawns;

    private void OnEnable()
    {
        AllowControlInput(false);
        _oddRun = false;

        if (_running != null) { StopCoroutine(_running); }
        _running = CreationEffect();

        if (GameControl.Instance != null)
        {
            GameControl.Instance.ShowBoosterPane("inGameAirdrop");
        }

        StartCoroutine(_running);
    }

    private void OnDisable()
    {
        if (_running != null) { StopCoroutine(_running); }
        AllowControlInput(true);
        _oddRun = false;
    }

    private void AllowControlInput(bool allow)
    {
        if (ControlAssistant.main == null) { return; }
        ControlAssistant.main.enabled = allow;
    }

    private IEnumerator CreationEffect()
    {
        // Wait for it to be ripe.
        yield return StartCoroutine(Utils.WaitFor(SessionAssistant.main.CanIWait));

        _spawns = new List<Chip>(_AMOUNT);
        for (int i = 0; i < _AMOUNT; i++)
        {
            yield return AddBomb();
            _oddRun = !_oddRun;
        }

        for (int i = 0; i < _spawns.Count; i++)
        {
            // Entries are skipped when they are null or their objects were destroyed in the
            // meantime.
            if (_spawns[i] == null) { continue; }
            _spawns[i].DestroyChip();
        }

        // Wait for it to be ripe.
        yield return StartCoroutine(Utils.WaitFor(SessionAssistant.main.CanIWait));

        if (GameControl.Instance != null)
        {
            GameControl.Instance.ShowGamePane();
        }

        // Turn off booster
        enabled = false;
    }

    private IEnumerator AddBomb()
    {
        var chips = FieldAssistant.main.GetAllSimpleChips();
        if (chips.Length == 0) { yield break; }

        SimpleChip chip = null;
        // Keeps drawing random entries until it gets one that is non-null and not currently
        // matching.
        while (chip == null || chip.matching)
        {
            chip = chips[Random.Range(0, chips.Length)];
        }

        var slot = chip.chip.parentSlot;
        if (slot == null) { yield break; }

        if (slot.slot == null) { yield break; }

        var x = slot.slot.x;
        var y = slot.slot.y;

        if (GameControl.Instance != null)
        {
            AudioController.Instance.PlaySound("Plane", 1f, false, 0.1f, 0f, 1f, false, false, 0.2f);
            GameControl.Instance.PlayAirdrop(_oddRun);
        }

        var airdropAnim = MatchResources.Effect.GetAirdropResource();

        var spawn = (airdropAnim != null) ? Object.Instantiate(airdropAnim) : null;
        if (spawn != null)
        {
            spawn.transform.position = slot.slot.transform.position;
            // The effect is mirrored when _oddRun is false, which holds for the first and third of
            // the three drops, since the flag starts false and flips after each drop.
            if (!_oddRun)
            {
                var scale = spawn.transform.localScale;
                scale.x = -scale.x;
                spawn.transform.localScale = scale;
            }
        }
        // The waits of 0.7, 1.0 and 0.3 seconds, 2.0 in all per drop, time the sounds and the bomb
        // spawn against the drop animation.
        yield return new WaitForSeconds(0.7f);

        AudioController.Instance.PlaySound("ChuteOpen", 1f, false, 0.1f, 0f, 1f, false, false, 0.2f);

        // Wait till animation is playing.
        yield return new WaitForSeconds(1.0f);

        AudioController.Instance.PlaySound("Cratehit", 1f, false, 0.1f, 0f, 1f, false, false, 0.2f);

        // Display.
        _spawns.Add(FieldAssistant.main.AddPowerup(x, y, Powerup.SimpleBomb));
        // Each bomb moves the session's event count on, and BaseBomb.Init records that count as a
        // bomb's birth.
        SessionAssistant.main.EventCounter();

        yield return new WaitForSeconds(0.3f);
    }
}
