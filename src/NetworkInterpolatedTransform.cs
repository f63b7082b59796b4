using UnityEngine;

/// <summary>
/// Sends this object's position and rotation from the owner's copy, and moves a copy owned by
/// another peer between the states it receives, a little behind the newest one.
/// </summary>
[System.Serializable]
public class NetworkInterpolatedTransform : MonoBehaviour
{
	public double interpolationBackTime = 0.1;

	private struct State
	{
		public double timestamp;
		public Vector3 pos;
		public Quaternion rot;
	}

	// Newest first.
	private State[] bufferedState = new State[20];
	private int timestampCount;

	public void OnSerializeNetworkView (BitStream stream, NetworkMessageInfo info)
	{
		if (stream.isWriting)
		{
			Vector3 pos = transform.localPosition;
			Quaternion rot = transform.localRotation;
			stream.Serialize(ref pos);
			stream.Serialize(ref rot);
		}
		else
		{
			Vector3 pos = Vector3.zero;
			Quaternion rot = Quaternion.identity;
			stream.Serialize(ref pos);
			stream.Serialize(ref rot);
			// Shifting drops the oldest state once all 20 slots are full, and the count stops at
			// 20.
			for (int i = bufferedState.Length - 1; i >= 1; i--)
				bufferedState[i] = bufferedState[i - 1];
			bufferedState[0] = new State { timestamp = info.timestamp, pos = pos, rot = rot };
			timestampCount = Mathf.Min(timestampCount + 1, bufferedState.Length);
		}
	}

	public void Update ()
	{
		if (timestampCount == 0) return;
		// Render interpolationBackTime behind network time so that two received states usually
		// surround it. For example, states at 4.85 and 4.95 with a target of 4.9 give t = 0.5.
		double interpolationTime = Network.time - interpolationBackTime;
		if (bufferedState[0].timestamp > interpolationTime)
		{
			for (int i = 0; i < timestampCount; i++)
			{
				if (bufferedState[i].timestamp <= interpolationTime || i == timestampCount - 1)
				{
					// At i = 0 both ends are the same state, so length is 0 and t is 0.
					State rhs = bufferedState[Mathf.Max(i - 1, 0)];
					State lhs = bufferedState[i];
					double length = rhs.timestamp - lhs.timestamp;
					float t = length > 0.0001 ? (float)((interpolationTime - lhs.timestamp) / length) : 0f;
					transform.localPosition = Vector3.Lerp(lhs.pos, rhs.pos, t);
					transform.localRotation = Quaternion.Slerp(lhs.rot, rhs.rot, t);
					return;
				}
			}
		}
		else
		{
			transform.localPosition = bufferedState[0].pos;
			transform.localRotation = bufferedState[0].rot;
		}
	}
}
