/*
 * Tracks a character's health against a maximum and reports each change through static events
 * shared by every instance, so subscribers receive the changed instance rather than a value.
 */
namespace Gameplay
{
	using UnityEngine;
	using System;

	public class HealthManager : MonoBehaviour
	{
		public static Action<HealthManager> OnHealthChanged;

		public static Action<bool> OnCharacterDied;

		[SerializeField] private bool _isInvulnerable;

		public bool IsInvulnerable
		{
			get
			{
				return _isInvulnerable;
			}

			set
			{ 
				_isInvulnerable = value;
			}
		}

		[SerializeField] private int _maxHealth = 100;

		[SerializeField] private int _currentHealth = 100;

		public int MaxHealth
		{
			get { return _maxHealth; }
		}

		public int CurrentHealth
		{
			get { return _currentHealth; }
		}

		#region Events

		internal void Init()
		{
			_currentHealth = _maxHealth;
		}

		#endregion

		internal void RestHealth()
		{
			_currentHealth = _maxHealth;
			OnHealthChanged?.Invoke(this);
		}

			internal void TakeDamage(int amount)
		{
			// Invulnerability skips the damage, the screenshot check and both events.
			if (_isInvulnerable == true)
			{
				return;
			}

			// This runs only on the hit that crosses half health: with max 100, current 60 and 15
			// damage, 45 ≤ 50 triggers it, but a later hit from 45 does not.
			if (_currentHealth > _maxHealth / 2 && _currentHealth - amount <= _maxHealth / 2 ) {
				ScreenshotManager.TackScreenshot(new Rect());
			}

			_currentHealth -= amount;
			OnHealthChanged?.Invoke(this);

			// Health is not clamped at zero, so each hit at or below zero raises the death event
			// again.
			if (_currentHealth <= 0)
			{
				OnCharacterDied?.Invoke(true);
			}
		}

		internal void TakeHealing(int amount, bool isHealingToFull)
		{
			// Listeners are notified after clamping, so they never see health above max.
			_currentHealth += amount;

			if (_currentHealth > _maxHealth || isHealingToFull == true)
			{
				_currentHealth = _maxHealth;
			}
			OnHealthChanged?.Invoke(this);
		}
	}
}
