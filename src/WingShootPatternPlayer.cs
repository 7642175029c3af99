/*
 * Stops a boss's shoot pattern once the boss reaches zero health in its final fight phase, by
 * watching the boss's health only while the component is enabled.
 */
using UnityEngine;

public class WingShootPatternPlayer : ShootPatternPlayer
{
    AIPawn _bossPawn;

    public bool stopAtBossDeath = true;

    protected override void Awake()
    {
        base.Awake();

        _bossPawn = PawnManager.Instance.GetBossPawn(Helper.GetGameState(gameObject));
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if(_bossPawn != null)
        {
            _bossPawn.damageable.OnHealthChanged += OnBossHealthChanged;
        }
    }

    protected override void OnDisable()
    {
        if (_bossPawn != null)
        {
            _bossPawn.damageable.OnHealthChanged -= OnBossHealthChanged;
        }
        base.OnDisable();
    }

    private void OnBossHealthChanged(float value)
    {
        // The final phase is index Count - 1, e.g. phase 2 of 3; zero health in an earlier phase
        // leaves the pattern running.
        if(value <= 0f && _bossPawn.aiPawnController.currentPhaseNumber >= _bossPawn.aiPawnController.bossFightPhases.phases.Count - 1)
        {
            enabled = false;
        }
    }
}
