using System;

/// <summary>
/// Creates one instance of T when Singleton&lt;T&gt; is first initialised, and returns it through
/// Instance.
/// </summary>
class Singleton<T>
{
  /// <summary>
  /// Activator.CreateInstance needs T to have a public parameterless constructor.
  /// </summary>
  static object _sInstance = Activator.CreateInstance(typeof(T));
  internal static T Instance
  {
    get
    {
      return (T)_sInstance;
    }
  }
	
  protected Singleton()
  {
    // While the static initialiser runs, the field is still null, so the first construction
    // succeeds. Any later construction throws.
    if (_sInstance != null)
    {
      throw new Exception("instance already exist");
    }

    _sInstance = this;
    
    if (_sInstance == null)
    {
      throw new Exception("instance creation failed");
    }
  }
}
