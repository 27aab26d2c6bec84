/*
 * Reads player input and passes it to PlatformerCharacter2D.Move each physics step, with crouch
 * always false.
 */
using UnityEngine;

[RequireComponent(typeof(PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour
{
    private PlatformerCharacter2D character;
    private bool jump;

    void Awake()
    {
        character = GetComponent<PlatformerCharacter2D>();
    }


    void Update()
    {
        // Jump is latched here because a button press can fall between FixedUpdate calls; it is
        // cleared once Move has used it.
        if (Input.GetButtonDown("Jump"))
        {
            jump = true;
        }

    }

    void FixedUpdate()
    {
        // Read the inputs.
        bool crouch = false;
        float h = Input.GetAxis("Horizontal");
        // Pass all parameters to the character control script.
        character.Move(h, crouch, jump);
        jump = false;
    }
}
