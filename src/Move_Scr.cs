using UnityEngine;

/// <summary>
/// Stores the latest joystick touch states and touch counts.
/// </summary>
public class Move_Scr : MonoBehaviour {
	
	public string joy_Move;
	public int moveMouse;
	
	public string joy_Rot;
	public int rotMouse;
	
	void Start () {
		joy_Move = "Up";
		joy_Rot = "Up";
	}
	
	void Update () {
		if(joy_Move == "Down"){
			// While the move state is "Down", the handle follows the touch that pressed it: the last
			// of the touches counted at the press.
			GameObject.Find ("MoveHandle").transform.position = Input.GetTouch(moveMouse - 1).position;
		}
	}
	
	public void Move_Touched(string _state){
		
		print(_state);
		
		joy_Move = _state;
		// Records how many touches were active at the moment of the press.
		moveMouse = Input.touches.Length;
		print(moveMouse);
	}
	public void Rot_Touched(string _state){

		
		print(_state);
		
		joy_Rot = _state;
		rotMouse = Input.touches.Length;
	}
	
}
