/*
 * Runs an action on a value only when that value is not null.
 */
using System;

  public static class NullSafeExtensions
  {
    public static void NullSafe<T>(this T target, Action<T> action)
    {
      if (target != null)
        action(target);
    }
  }
