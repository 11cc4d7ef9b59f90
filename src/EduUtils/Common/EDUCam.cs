using UnityEngine;

namespace EduUtils.Common
{
	/// <summary>
	/// Marks the camera of the scene; the last one woken is Instance.
	/// </summary>
	public class EDUCam : MonoBehaviour
	{
		public static EDUCam Instance { get; private set; }

		public Camera attachedCamera
		{
			get { return GetComponent<Camera>(); }
		}

		void Awake()
		{
			Instance = this;
		}
	}
}
