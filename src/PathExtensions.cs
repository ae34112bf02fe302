/*
 * Joins any number of path parts by chaining Path.Combine. A null array returns null.
 */
using System.IO;

public static class PathExtensions
{
  public static string 	Combine(params string[] pPaths)
  {
    string		path = null;
    
    if (pPaths != null)
      {
	path = pPaths[0];
	// ("a", "b", "c") becomes Path.Combine(Path.Combine("a", "b"), "c"), using the platform's
	// separator.
	for (int i = 1; i < pPaths.Length; ++i)
	  path = Path.Combine(path, pPaths[i]);
      }
    return (path);
  }
}
