/*
 * Turns presses on two on-screen pads into keys for GameManager. Press and release events update a
 * held flag for each pad. Each new press sends LEFT or RIGHT, or DOUBLE when the other pad is
 * already held, and releases send nothing.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

    public GameObject leftPad;
    public GameObject rightPad;

    private bool isPressLeft = false;
    private bool isPressRight = false;

    void Start () {
        UIEventListener.Get(leftPad).onPress = onPress;
        UIEventListener.Get(rightPad).onPress = onPress;
    }

    private void onPress(GameObject go, bool isPress)
    {
        if (go == leftPad)
        {
            if(isPress) pressLeft();
            else relaseLeft();
        }
        else if (go == rightPad)
        {
            if(isPress) pressRight();
            else relaseRight();
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

    #region control logic
    void pressLeft()
    {
        isPressLeft = true;
        checkInputs();
    }

    void relaseLeft()
    {
        isPressLeft = false;
    }


    void pressRight()
    {
        isPressRight = true;
        checkInputs();
    }

    void relaseRight()
    {
        isPressRight = false;
    }

    /// <summary>
    /// Runs only on a press. Holding left and then pressing right sends LEFT followed by DOUBLE.
    /// </summary>
    void checkInputs()
    {
        if (isPressLeft && isPressRight)
        {
            Debug.Log("LR");
            GameManager.instance.inputKey(GameManager.BLOCK_VALUE.DOUBLE);
        }
        else if (isPressRight)
        {
            Debug.Log("R  ");
            GameManager.instance.inputKey(GameManager.BLOCK_VALUE.RIGHT);
        }
        else if (isPressLeft)
        {
            Debug.Log("L ");
            GameManager.instance.inputKey(GameManager.BLOCK_VALUE.LEFT);
        }
    }
    #endregion
}
