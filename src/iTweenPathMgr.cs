/*
 * A lazily created singleton that sorts the names of registered iTweenPath paths into two lists by
 * a name fragment. Initialize clears both lists first, so calling it again rebuilds them instead
 * of adding duplicates.
 */
using System.Collections.Generic;

public class iTweenPathMgr
{
	private static iTweenPathMgr _instance;

	public List<string> m_CanUseSmallPath = new List<string>();

	public List<string> m_CanUserLinePath = new List<string>();

	public static iTweenPathMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new iTweenPathMgr();
			}
			return _instance;
		}
	}

	public void Initialize()
	{
		m_CanUseSmallPath.Clear();
		m_CanUserLinePath.Clear();
		foreach (KeyValuePair<string, iTweenPath> path in iTweenPath.paths)
		{
			// IndexOf matches the fragment anywhere in the name. The small check runs first, so a
			// name containing both fragments goes only to the small list, and a name with neither
			// is skipped.
			if (path.Key.IndexOf("small_") != -1)
			{
				m_CanUseSmallPath.Add(path.Key);
			}
			else if (path.Key.IndexOf("line_") != -1)
			{
				m_CanUserLinePath.Add(path.Key);
			}
		}
	}
}
