/*
 * Spins its own transform each frame by rotateSpeed degrees per second, in the chosen space.
 */
using UnityEngine;

namespace YAspace
{
	public class SelfRotate : MonoBehaviour
	{
		protected Transform _target;
		public Space space = Space.Self;
		public Vector3 rotateSpeed = Vector3.zero;

		protected virtual void Start()
		{
			_target = transform;
		}

		protected virtual void Update()
		{
			_target.transform.Rotate (Time.deltaTime * rotateSpeed, space);
		}
	}
}
