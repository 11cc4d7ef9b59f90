/*
 * Raises UGSInitComplete with true exactly once, on the first Update; Start does nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class UGSInit : MonoBehaviour
{

	public event UnityAction<bool> UGSInitComplete;

	public async void Start()
	{
	}

	bool dispatched;
	void Update()
	{
		if(!dispatched)
		{
			// The flag is set before invoking, so a handler that throws still cannot trigger a
			// second dispatch.
			dispatched = true;
			UGSInitComplete?.Invoke (true);
		}
	}
}
