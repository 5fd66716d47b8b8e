/*
 * Moves this object toward a point offset from a static target shared by all instances. Each
 * position axis is eased separately with SmoothDamp, and the x and z offsets depend on the
 * target's yaw. Start can also add a looping audio source, which is stored statically. The static
 * stopMusic method stops it, and playmuzik records whether it was started.
 */
using UnityEngine;
using System;
using System.Security;

[Serializable]
public class SmoothFollow2D : MonoBehaviour
{
		[NonSerialized]
		public static Transform target;
		public float smoothTime;
		private Transform thisTransform;
		private Vector3 velocity;
		public AudioClip clip;
		[NonSerialized]
		private static AudioSource audioAmb;
		[NonSerialized]
		public static bool  playmuzik ;

		public SmoothFollow2D ()
		{
				smoothTime = 0.25f;
		}

		public virtual void Start ()
		{
				playmuzik = false;
				thisTransform = transform;
				// Music starts only when MenuScript.zik is set and a clip is assigned. Otherwise
				// playmuzik stays false, so stopMusic does nothing.
				if (MenuScript.zik && clip != null) {
						audioAmb = (AudioSource)gameObject.AddComponent (typeof(AudioSource));
						audioAmb.clip = clip;
						audioAmb.loop = true;
						audioAmb.playOnAwake = true;
						audioAmb.volume = 3f;
						audioAmb.Play ();
						playmuzik = true;
				}
		}

		public static void  stopMusic ()
		{
				if (playmuzik && audioAmb.isPlaying)
						audioAmb.Stop ();
		}

		public virtual void Update ()
		{
				var rotationAngle = default(float);
				var toranta = default(float);
				var x = default(float);
				var vita = default(Vector3);
				x = ((target.rotation.eulerAngles).y);
				vita = target.rotation.eulerAngles;
				// Mirrors the yaw, then folds it below 90 to get a sideways offset of a fifth of
				// its size. For example, a yaw of 30 gives 330, then 150, then -30, so
				// rotationAngle is 6. A yaw of 330 gives -6. A yaw of exactly 180 matches neither
				// branch, so the offset stays 0.
				vita.y = 360 - vita.y;
				if (vita.y < 180) {
						while (vita.y >= 90f)
								vita.y = vita.y - 180;
						rotationAngle = -Mathf.Abs (vita.y) / 5;
				}
				if (vita.y > 180) {
						vita.y = vita.y - 180;
						while (vita.y >= 90f)
								vita.y = vita.y - 180;
						rotationAngle = Mathf.Abs (vita.y) / 5;
				}
				// The depth offset is 11 when the yaw faces away from 90–270 and -11 when it faces
				// into that range, shrinking by the folded angle over 7. For example, a yaw of 0
				// gives 11, 30 gives about 6.71, and 180 gives -11.
				if (x > 90 && x < 270) {
						while (x >= 90)
								x = x - 180;
						toranta = -(11 - Mathf.Abs (x) / 7);
				} else {
						while (x >= 90)
								x = x - 180;
						toranta = 11 - Mathf.Abs (x) / 7;
				}
				var currentVelocity = default(float);
				var currentVelocity2 = default(float);
				var currentVelocity3 = default(float);
				// Each axis uses its own component of the stored velocity. The position is written
				// back after each axis, so the next axis reads the updated position.
				currentVelocity = Mathf.SmoothDamp (thisTransform.position.x, target.position.x + rotationAngle, ref velocity.x, smoothTime);
				var thisPos = default(Vector3);
				thisPos = thisTransform.position;
				thisPos.x = currentVelocity;
				thisTransform.position = thisPos;
				currentVelocity2 = Mathf.SmoothDamp (thisTransform.position.y, target.position.y + 25, ref velocity.y, smoothTime);
				var thisPos2 = default(Vector3);
				thisPos2 = thisTransform.position;
				thisPos2.y = currentVelocity2;
				thisTransform.position = thisPos2;
				currentVelocity3 = Mathf.SmoothDamp (thisTransform.position.z, target.position.z + 20 + toranta, ref velocity.z, smoothTime);
				var thisPos3 = default(Vector3);
				thisPos3 = thisTransform.position;
				thisPos3.z = currentVelocity3;
				thisTransform.position = thisPos3;
		}

		public virtual void  Main ()
		{
		}
}
