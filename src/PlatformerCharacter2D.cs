using UnityEngine;

public class PlatformerCharacter2D : MonoBehaviour
{
    [SerializeField]
    private bool airControl;                  // Whether or not a player can steer while jumping;
    [SerializeField]
    private LayerMask whatIsGround;           // A mask determining what is ground to the character
    private Transform groundCheck;            // A position marking where to check if the player is grounded.
    private bool grounded;                    // Whether or not the player is grounded.
    private Transform ceilingCheck;           // A position marking where to check for ceilings
    private Animator anim;                    // Reference to the player's animator component.
    private bool facingRight = true;          // For determining which way the player is currently facing.

    [SerializeField]
    private float maxSpeed = 10f;             // The fastest the player can travel in the x axis.
    [SerializeField]
    private float jumpForce = 400f;          // Amount of force added when the player jumps.
    [Range(0, 1)]
    [SerializeField]
    private float crouchSpeed = .36f;         // Amount of maxSpeed applied to crouching movement. 1 = 100%
    private float groundedRadius = .2f;       // Radius of the overlap circle to determine if grounded
    private float ceilingRadius = .01f;       // Radius of the overlap circle to determine if the player can stand up
    public float latausaika = 0.5f;
    private float seuraavaAmpuminen;
    public bool ammunko = true;

    void Awake()
    {
        // Setting up references.
        groundCheck = transform.Find("GroundCheck");
        ceilingCheck = transform.Find("CeilingCheck");
        anim = GetComponent<Animator>();

    }

    /// <summary>
    /// UusiPallonSijainti turns this off while the player aims a ball.
    /// </summary>
    public bool Ampuminen
    {
        get { return ammunko; }
        set { ammunko = value; }
    }

    void FixedUpdate()
    {
        // ammutaan tässä
        if (Input.GetMouseButton(0) && Time.time >= seuraavaAmpuminen)
        {
            ammu();
            seuraavaAmpuminen = Time.time + latausaika;
        }


        // The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
        // This can be done using layers instead but Sample Assets will not overwrite your project settings.
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
        anim.SetBool("Ground", grounded);

        // Set the vertical animation
        anim.SetFloat("vSpeed", rigidbody2D.velocity.y);
    }


    // ammutaan eteenpäin
    public void ammu()
    {
        if (!Ampuminen)
            return;
        Vector2 pos = transform.position;
        // Built as a Vector2, so the z handed to ScreenToWorldPoint is 0.
        Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        mousePos = Camera.main.ScreenToWorldPoint(mousePos);

        var dir = mousePos - pos;
        var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

        GameObject bulletPrefab = Resources.Load("Ammus") as GameObject;

        GameObject fireObj = Instantiate(bulletPrefab, pos, transform.rotation) as GameObject;
        fireObj.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        // dir is not normalized, so the bullet gets more force the farther the cursor is: 4 units
        // away gives a force of 2000.
        fireObj.rigidbody2D.AddForce(dir * 500);

    }



    public void Move(float move, bool crouch, bool jump)
    {
        // If crouching, check to see if the character can stand up
        if (!crouch && anim.GetBool("Crouch"))
        {
            // If the character has a ceiling preventing them from standing up, keep them crouching
            if (Physics2D.OverlapCircle(ceilingCheck.position, ceilingRadius, whatIsGround))
                crouch = true;
        }


        // Set whether or not the character is crouching in the animator
        anim.SetBool("Crouch", crouch);

        //only control the player if grounded or airControl is turned on
        if (grounded || airControl)
        {

			// Reduce the speed if crouching by the crouchSpeed multiplier
			move = (crouch ? move*crouchSpeed : move);

            // The Speed animator parameter is set to the absolute value of the horizontal input.
            anim.SetFloat("Speed", Mathf.Abs(move));

            // Move the character
            rigidbody2D.velocity = new Vector2(move * maxSpeed, rigidbody2D.velocity.y);

            // If the input is moving the player right and the player is facing left...
            if (move > 0 && !facingRight)
                // ... flip the player.
                Flip();
            // Otherwise if the input is moving the player left and the player is facing right...
            else if (move < 0 && facingRight)
                // ... flip the player.
                Flip();
        }
        // If the player should jump...
        if (grounded && jump)
        {
            // Add a vertical force to the player.
            anim.SetBool("Ground", false);
            // grounded comes from the last FixedUpdate check, so a jump needs the ground circle to
            // have hit then.
            rigidbody2D.AddForce(new Vector2(0f, jumpForce));
        }
    }


    // pelaajan maksimi vauhti
    public void setSpeed(float uusiNopeus)
    {
        // NopeutusBonus uses this setter; nothing limits the value.
        maxSpeed = uusiNopeus;
    }

    public float getSpeed()
    {
        return this.maxSpeed;
    }
    void Flip()
    {
        // Switch the way the player is labelled as facing.
        facingRight = !facingRight;

        // Multiply the player's x local scale by -1.
        Vector3 theScale = transform.localScale;
        // Negating x scale also mirrors child transforms such as GroundCheck and CeilingCheck.
        theScale.x *= -1;
        transform.localScale = theScale;
    }
}
