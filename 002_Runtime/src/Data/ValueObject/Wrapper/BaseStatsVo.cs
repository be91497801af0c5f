/*
 * Tracks health with per-level presets: ApplyHealthLevel sets a level, then ApplyDamage and Heal
 * keep current health between 0 and maxHealth.
 */
using System;
using UnityEngine;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class BaseStatsVo : ICloneable
    {
        public int[] healthLevels;
        public int maxHealth;
        [SerializeField] private int _currentHealth;
        public bool isGod;

        public int currentHealth => _currentHealth;
        public float healthRatio => _currentHealth / (float)maxHealth;
        public bool isDead => _currentHealth <= 0;

        public void ApplyHealthLevel(int index)
        {
            // Sets current and max to the same preset, so each level starts at full health; index
            // must lie within healthLevels.
            _currentHealth = healthLevels[index];
            maxHealth = healthLevels[index];
        }

        public void ApplyDamage(int amount)
        {
            // Floors at 0, e.g. 30 health taking 50 damage ends at 0 and isDead turns true.
            _currentHealth = Mathf.Max(_currentHealth - amount, 0);
        }

        public void SetHealth(int health)
        {
            // Unlike ApplyDamage and Heal, no bounds are applied.
            _currentHealth = health;
        }

        public void Heal(int amount)
        {
            _currentHealth = Mathf.Min(_currentHealth + amount, maxHealth);
        }

        public virtual object Clone()
        {
            // The healthLevels array reference is shared with the copy, not duplicated.
            return new BaseStatsVo
            {
                healthLevels = healthLevels,
                maxHealth = maxHealth,
                _currentHealth = _currentHealth,

                isGod = isGod
            };
        }
    }
}
