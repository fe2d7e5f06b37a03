using UnityEngine;

/// <summary>
/// class CarWheel
/// </summary>
public class CarWheel : MonoBehaviour
{
	#region Common fields

	float m_fTurnSpeed;		//turn speed

	bool isTuring;			//whether turn is begin

	Transform m_Trans;		//transform

	#endregion

	#region Logic method

	public void Awake()
	{
		// The wheel starts at a speed factor of 1, which is 180 * 0.3 = 54 degrees per second.
		m_fTurnSpeed = 180.0f * 1.0f * 0.3f;
		m_Trans = transform;
	}

	/// <summary>
	/// update speed
	/// </summary>
	/// <param name="Speed">change speed</param>
	public void UpdateSpeed(float Speed)
	{
		// The turn rate is 54 degrees per second per unit of speed, so a Speed of 2 gives 108.
		m_fTurnSpeed = 180.0f * Speed * 0.3f;
	}

	/// <summary>
	/// start turn
	/// </summary>
	public void StartTurn()
	{
		isTuring = true;
	}

	/// <summary>
	/// stop turn
	/// </summary>
	public void StopTurn()
	{
		isTuring = false;
	}

	/// <summary>
	/// update turn
	/// </summary>
	private void Update()
	{
		// The rotation is about the local X axis and is scaled by deltaTime, so it does not depend
		// on frame rate.
		if (isTuring)
			m_Trans.Rotate(Vector3.right * m_fTurnSpeed * Time.deltaTime, Space.Self);
	}

	#endregion
}
