/*
 * Counts nested progress requests and stops the activity indicator once the count reaches zero.
 */
using UnityEngine;


public class ProgressDlg
{
	static private int m_refCount;

	public ProgressDlg()
	{
	}

	static public void StartProgress()
	{
		m_refCount++;
	}

	static public void StopProgress()
	{
		// Never negative; unmatched stops still stop the indicator.
		if (m_refCount > 0)
			m_refCount--;

		if (m_refCount == 0)
			Handheld.StopActivityIndicator();
	}
}
