/*
 * Manages a set of fixed cameras and three optional mirror cameras. Start switches all of them off
 * and records the driver front view's starting rotation. Next then steps through the fixed cameras
 * one at a time, with a "no fixed camera" state between the last one and the first. Update keeps
 * the selected camera's enabled flag in line with showFixedCams every frame.
 */
using UnityEngine;
using System;
using System.Security;

[Serializable]
public class CarCameras : MonoBehaviour
{
		/***
		 * CAMERAS
		 */
		public bool  showFixedCams;
		/// <summary>
		/// Index of the fixed camera selected at start. Start turns a value at or past the array
		/// length into -1, meaning none, and Update and Next treat any negative value the same way.
		/// </summary>
		public int startupFixedCam ;
		public Camera[] FixedCameras;
		public Camera MirrorLeft;
		public Camera MirrorRight;
		public Camera MirrorRear;
		public Transform CameraLookAtPoint;
		public Transform DriverFront;
		private int m_currentFixedCam;
		private Vector3 m_DriverViewAngles;

		public CarCameras ()
		{
				viewDistance = 10f;
				viewHeight = 3.5f;
				viewDamping = 3f;
				viewMinDistance = 3.8f;
		}

		public virtual Vector3 getDriverViewAngles ()
		{
				return m_DriverViewAngles;
		}

		public float viewDistance ;
		public float viewHeight ;
		public float viewDamping ;
		public float viewMinDistance ;
		public float viewMinHeight;

		public virtual void Start ()
		{
				m_currentFixedCam = startupFixedCam;
				if (m_currentFixedCam >= FixedCameras.Length)
						m_currentFixedCam = -1;
				int i = 0;
				for (; i<FixedCameras.Length; i++) {
						FixedCameras [i].enabled = false;
				}
				if (MirrorLeft) {
						MirrorLeft.enabled = false;
				}
				if (MirrorRight) {
						MirrorRight.enabled = false;
				}
				if (MirrorRear) {
						MirrorRear.enabled = false;
				}
				if (DriverFront) {
						// Any CamFreeView on the driver front transform is switched off here, so
						// this class only reads its rotation.
						CamFreeView m_CamFreeViewDriver = DriverFront.GetComponent (typeof(CamFreeView)) as CamFreeView;
						if (m_CamFreeViewDriver)
								m_CamFreeViewDriver.enabled = false;
						// Only the rotation at Start is stored, and getDriverViewAngles returns
						// this value, not the live one.
						m_DriverViewAngles = DriverFront.localEulerAngles;
				}
		}

		public virtual void Next ()
		{
				if (FixedCameras.Length == 0)
						return;
				// With 3 cameras and index 2, camera 2 is switched off and the index becomes 3,
				// which is out of range, so it resets to -1. The next call then selects camera 0.
				if (m_currentFixedCam >= 0) {
						FixedCameras [m_currentFixedCam ++] .enabled = false;
						if (m_currentFixedCam < FixedCameras.Length) {
								// The new camera is only switched on if showFixedCams is set, and
								// Update keeps it in line after that.
								FixedCameras [m_currentFixedCam].enabled = showFixedCams;
						} else {
								m_currentFixedCam = -1;
						}
				} else {
						m_currentFixedCam = 0;
						FixedCameras [m_currentFixedCam].enabled = showFixedCams;
				}
		}

		public virtual void Update ()
		{
				// Runs every frame, so changing showFixedCams turns the selected camera on or off
				// without calling Next.
				if (m_currentFixedCam >= 0) {
						if (showFixedCams && !FixedCameras [m_currentFixedCam].enabled) {
								FixedCameras [m_currentFixedCam].enabled = true;
						}
						if (!showFixedCams && FixedCameras [m_currentFixedCam].enabled) {
								FixedCameras [m_currentFixedCam].enabled = false;
						}
				}
		}

		public virtual void  Main ()
		{
		}
}
