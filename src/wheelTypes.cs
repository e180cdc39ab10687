//The kinds of wheel: steered, driven, or both.
public enum wheelTypes {
	Steer,
	Motor,
	SteerAndMotor
}
