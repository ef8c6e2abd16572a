/*
 * Runs one fighter, driven by player input when the object is tagged Player and by a simple AI
 * otherwise. FixedUpdate handles grounding, facing and horizontal movement. Update handles jumps
 * and the three timed actions, two attacks and a block, and copies them into Animator bools. Hits
 * arrive through OnTriggerEnter2D from attack and super colliders; they deal damage from the
 * attacker's amounts and add to the attacker's power. Half a second later, HitEnd updates the
 * health bar and ends the round once health reaches 0. Reaching 100 power opens a five-second
 * window for a super move.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Controller;

public class Player : MonoBehaviour
{
    public float groundCheckDist = 0.1f;
    public float maxSpeed = 10f;
    public float jumpSpeed = 5f;
    public float attackRate = 0.5f;  //time between attacks
    public float blockRate = 0.75f;  //time between blocks
    public int health = 100;
    public GameObject hitParticle;

    public int playerNumber;
    public string playerName;

    /// <summary>
    /// The target used for facing and for the AI's distance checks. Input players target the other
    /// GameController fighter, and AI players always target player 1.
    /// </summary>
    private Transform opponent;

    public SpriteRenderer thisSprite;
    public Animator animCntrl;
    public Rigidbody2D rBody;
    public bool isGrounded = false;
    public bool facingRight;
    /// <summary>
    /// Damage values read from the attacker's own arrays: indexes 0 and 1 serve Attack1 and Attack2
    /// here, and Super1 and Super2 in superHitAmount.
    /// </summary>
    public int[] attackHitAmount;
    public int[] superHitAmount;
    

    public float attackDistanceAI = 5f;
    /// <summary>
    /// Minimum and maximum seconds between AI attacks; a new delay is drawn from this range after
    /// every AI attack.
    /// </summary>
    public Vector2 attackTimerAIRange;
    public float moveSpeedAI = 0.1f;

    /// <summary>
    /// Knockback impulses: x for Attack1 or Super1, y for Attack2 or Super2. A super also pushes
    /// the attacker by twice the matching superForce value.
    /// </summary>
    public Vector2 attackForce;
    public Vector2 superForce;

    public bool isTakingHit = false;

    /// <summary>
    /// Set when this fighter touches a HeadCollider trigger. It lets an input player jump there,
    /// and it makes the AI jump forward.
    /// </summary>
    public bool isHeadGrounded = false;

    public int power = 0;

    private float moveX;
    private bool isInputPlayer;
    /// <summary>
    /// Index 0 and 1 are the two attacks and 2 is the block. Each stays true until its timer in
    /// attackTimers passes attackRate (for the attacks) or blockRate (for the block).
    /// </summary>
    private bool[] attacks = new bool[3];
    private float[] attackTimers = new float[3];
    private Player opponentScript;
    private int randAttackNo;

    private float attackTimerAISel;
    private float curAttackTimerAI;

    private BoxCollider2D boxCol;
    private BoxCollider2D groundCol;

    private bool onSuperEffect = false;
    private bool canSuper = false;
    private int prevHealth;

    private RaycastHit2D hit;

    private void Start()
    {
        if (transform.CompareTag("Player"))
        {
            isInputPlayer = true;
            // This depends on GameController having already set player1Script and player2Script
            // for this scene.
            opponent = (playerNumber == 1 ? GameController.instance.player2Script : GameController.instance.player1Script).transform;
        }
        else
        {
            isInputPlayer = false;
            attackTimerAISel = Random.Range(attackTimerAIRange.x, attackTimerAIRange.y);
            opponent = GameController.instance.player1Script.transform;
        }

        // The first child must carry the BoxCollider2D used for ground contact, and the scene
        // needs an object named Ground.
        boxCol = transform.GetChild(0).GetComponent<BoxCollider2D>();
        groundCol = GameObject.Find("Ground").GetComponent<BoxCollider2D>();
    }

    private void FixedUpdate()
    {
        IsGrounded();

        CheckFlip();

        if (isInputPlayer)
        {
            if (health > 0)
            {
                HandleMovementInput();
            }
        }
        else
        {
            if (health > 0)
            {
                HandleAIMovementInput();
            }
        }
    }

    public void IsGrounded()
    {
        // Only this line sets isGrounded; Jump and JumpForward are what clear it.
        if (boxCol.IsTouching(groundCol))
        {
            isGrounded = true;
        }
    }

    void Update()
    {
        if (isInputPlayer)
        {
            if (health > 0)
            {
                HandleJumpAttackInput();
            }
        }
        else
        {
            if (health > 0)
            {
                HandleAIJumpAttackInput();
            }
        }

        UpdateAnimator();
    }

    private void HandleAIMovementInput()
    {
        animCntrl.SetFloat("hSpeed", Mathf.Abs(rBody.velocity.x));
        animCntrl.SetFloat("vSpeed", rBody.velocity.y);
                
        // The AI walks only when farther than attackDistanceAI and not reeling from a hit. It
        // moves along -transform.right, which Flip reverses; with the defaults, 0.1 × 10 gives a
        // speed of 1.
        if (Mathf.Abs(transform.position.x - opponent.position.x) > attackDistanceAI && !isTakingHit)
        {
            rBody.velocity = new Vector2(moveSpeedAI * maxSpeed * -transform.right.x, rBody.velocity.y);
        }
    }

    private void HandleAIJumpAttackInput()
    {
        curAttackTimerAI += Time.deltaTime;

        if (isHeadGrounded)
        {
            JumpForward();
        }

        // Random.Range(0f, 100f) < 1f gives about a 1% chance per frame, so how often the AI jumps
        // depends on the frame rate.
        if (isGrounded && Random.Range(0f, 100f) < 1f)  //random Jump
        {
            Jump();
        }
        else
        {
            if (canSuper)
            {
                // A new Invoke is scheduled on every such frame while canSuper is true.
                // RandAISuper checks canSuper again, and Super1 and Super2 clear it, so only the
                // first call to fire performs a super.
                Invoke("RandAISuper", Random.Range(0.5f, 2f));
            }

            // The AI attacks only after its random delay has passed and while the opponent is
            // within attackDistanceAI; otherwise the timers of any running action keep advancing.
            if (curAttackTimerAI > attackTimerAISel && Mathf.Abs(transform.position.x - opponent.position.x) <= attackDistanceAI)
            {
                RandomAIAttack();
            }
            else
            {
                HandleAttackBlock();
            }
            
        }
    }

    private void RandAISuper()
    {
        if (canSuper)
        {
            if (Random.Range(0, 2) == 0)
            {
                // The sound comes from selectedPlayer2 because only the AI fighter reaches this
                // method.
                GameController.instance.audioMan.PlaySuperSound(GameController.instance.selectedPlayer2);
                Super1();
            }
            else
            {
                GameController.instance.audioMan.PlaySuperSound(GameController.instance.selectedPlayer2);
                Super2();
            }
        }
    }

    private void RandomAIAttack()
    {
        // Integer Random.Range excludes the upper bound, so randAttackNo is 0, 1 or 2, and the
        // block (2) is one of the AI's random choices.
        randAttackNo = Random.Range(0, attacks.Length);

        if (randAttackNo == 0)
        {
            attackTimers[0] = 0;
            attacks[0] = true;
        }
        else if (randAttackNo == 1)
        {
            attackTimers[1] = 0;
            attacks[1] = true;
        }
        else if (randAttackNo == 2)
        {
            attackTimers[2] = 0;
            attacks[2] = true;
        }

        HandleAttackBlock();

        curAttackTimerAI = 0f;
        attackTimerAISel = Random.Range(attackTimerAIRange.x, attackTimerAIRange.y);
    }

    private void HandleMovementInput()
    {
        // Axis names are prefixed with playerNumber, such as "1Horizontal" for player 1, so each
        // fighter reads its own controls.
        moveX = CrossPlatformInputManager.GetAxis(playerNumber + "Horizontal");

        animCntrl.SetFloat("hSpeed", Mathf.Abs(rBody.velocity.x));
        animCntrl.SetFloat("vSpeed", rBody.velocity.y);
        
        // Input is ignored during a hit or a super's one-second effect, so that setting the
        // velocity here does not cancel the impulses from AddRelativeForce.
        if (!isTakingHit && !onSuperEffect)
        {
            rBody.velocity = new Vector2(moveX * maxSpeed, rBody.velocity.y);
        }

        // "back" is true when moving away from the opponent: moving left while facing right, or
        // moving right or standing still while facing left.
        if (moveX < 0)
        {
            animCntrl.SetBool("back", facingRight);
        }
        else
        {
            animCntrl.SetBool("back", (!facingRight));
        }
    }

    private void HandleJumpAttackInput()
    {
        if (isGrounded || isHeadGrounded)
        {
            // A Vertical value above 0.9 counts as a jump press; a Fire1 value below -0.9 further
            // down counts as the block.
            if (CrossPlatformInputManager.GetAxis(playerNumber + "Vertical") > 0.9f)
            {
                Jump();
            }
        }

        // The timer is reset to 0 on every frame the input is held, so the action stays on until
        // release and then for attackRate more.
        if (CrossPlatformInputManager.GetAxis(playerNumber + "Fire1") > 0.9f)
        {
            attackTimers[0] = 0;
            attacks[0] = true;
        }
        else if (CrossPlatformInputManager.GetAxis(playerNumber + "Fire2") > 0.9f)
        {
            attackTimers[1] = 0;
            attacks[1] = true;
        }
        else if (CrossPlatformInputManager.GetAxis(playerNumber + "Fire1") < -0.9f)
        {
            attackTimers[2] = 0;
            attacks[2] = true;
        }

        HandleAttackBlock();
    }

    /// <summary>
    /// Counts each active action's timer up by frame time and turns the action off once its timer
    /// passes its rate. With attackRate 0.5, an attack stays true for just over half a second after
    /// its last trigger.
    /// </summary>
    private void HandleAttackBlock()
    {
        //Attack handlers
        if (attacks[0])
        {
            attackTimers[0] += Time.deltaTime;
            if (attackTimers[0] > attackRate)
            {
                attacks[0] = false;
                attackTimers[0] = 0;
            }
        }
        if (attacks[1])
        {
            attackTimers[1] += Time.deltaTime;
            if (attackTimers[1] > attackRate)
            {
                attacks[1] = false;
                attackTimers[1] = 0;
            }
        }

        //Block handler
        if (attacks[2])
        {
            attackTimers[2] += Time.deltaTime;
            if (attackTimers[2] > blockRate)
            {
                attacks[2] = false;
                attackTimers[2] = 0;
            }
        }
    }

    private void UpdateAnimator()
    {
        animCntrl.SetBool("attack1", attacks[0]);
        animCntrl.SetBool("attack2", attacks[1]);
        animCntrl.SetBool("block", attacks[2]);
    }

    private void CheckFlip()
    {
        if (transform.position.x > opponent.position.x && facingRight)
        {
            Flip();
        }
        else if (transform.position.x < opponent.position.x && (!facingRight))
        {
            Flip();
        }
    }

    private void Flip()
    {
        facingRight = !facingRight;

        // Rotating 180° about Y mirrors the fighter and reverses transform.right, which both AI
        // movement and knockback use.
        transform.Rotate(0f, 180f, 0f);
    }

    private void Jump()
    {
        // Force is added only when the fighter is not already rising at 0.5 or more, so jump
        // impulses do not stack; both grounded flags are cleared either way.
        if (rBody.velocity.y < 0.5f)
        {
            rBody.AddForce(new Vector2(0f, jumpSpeed));
        }

        isHeadGrounded = false;

        isGrounded = false;
    }

    private void JumpForward()
    {
        if (rBody.velocity.y < 0.5f)
        {
            // Jumps toward x = 0, rightward from the left half and leftward from the right half,
            // with half the force upward.
            if (transform.position.x <= 0)
            {
                rBody.AddForce(new Vector2(jumpSpeed, jumpSpeed / 2f));
            }
            else
            {
                rBody.AddForce(new Vector2(-jumpSpeed, jumpSpeed / 2f));
            }
        }

        isHeadGrounded = false;

        isGrounded = false;
    }

    public void TauntEnd()
    {
        animCntrl.SetBool("taunt", false);
    }

    /// <summary>
    /// Applies one hit. If the Animator's block bool is off, damage and knockback are chosen by the
    /// attacking collider's name, and the attacker gains powerIncreaseRate power. A blocked hit
    /// only plays the block sound. prevHealth keeps the health from before this hit for HitEnd's
    /// health bar update.
    /// </summary>
    public void TakeHit(GameObject opponentAttack)
    {
        isTakingHit = true;

        opponentScript = opponentAttack.GetComponentInParent<Player>();

        prevHealth = health;

        if (!animCntrl.GetBool("block"))
        {
            GameController.instance.audioMan.PlayHitSound();
            animCntrl.SetTrigger("hit");

            if (opponentAttack.name.Contains("Attack1"))
            {
                health -= opponentScript.attackHitAmount[0];
                // The knockback goes along this fighter's own transform.right. If
                // attackHitAmount[0] is 10, Attack1 drops health from 100 to 90.
                rBody.AddRelativeForce(transform.right * attackForce.x, ForceMode2D.Impulse);
            }
            else if (opponentAttack.name.Contains("Attack2"))
            {
                health -= opponentScript.attackHitAmount[1];
                rBody.AddRelativeForce(transform.right * attackForce.y, ForceMode2D.Impulse);
            }
            else if (opponentAttack.name.Contains("Super1"))
            {
                health -= opponentScript.superHitAmount[0];
                rBody.AddRelativeForce(transform.right * superForce.x, ForceMode2D.Impulse);
            }
            else if (opponentAttack.name.Contains("Super2"))
            {
                health -= opponentScript.superHitAmount[1];
                rBody.AddRelativeForce(transform.right * superForce.y, ForceMode2D.Impulse);
            }

            opponentScript.UpdatePower(GameController.instance.powerIncreaseRate);
        }
        else
        {
            GameController.instance.audioMan.PlayBlockSound();
        }

        HitEffect();

        // HitEnd runs 0.5 seconds later in scaled time; until then, isTakingHit blocks movement.
        Invoke("HitEnd", 0.5f);
        
    }

    public void HitEnd()
    {
        GameController.instance.uiControl.UpdatePlayerHealth(prevHealth, health, playerNumber);

        // opponentScript comes from the last TakeHit, so defeat is credited to whoever landed that
        // hit; only the first HitEnd to find health at 0 ends the round.
        if (health <= 0 && !animCntrl.GetBool("lost"))
        {
            animCntrl.SetBool("lost", true);
            opponentScript.Win();
        }
        isTakingHit = false;
    }

    public void StopAnimator()
    {
        animCntrl.Stop();
    }

    public void Win()
    {
        animCntrl.SetBool("win", true);
        // Disabling the component stops this fighter's Update and FixedUpdate.
        enabled = false;

        if (gameObject.CompareTag("Player"))
        {
            // The tag decides the result: a Player winning calls GameWin (with its number in a
            // two-player fight), otherwise GameOver; both slow time to 0.3.
            Time.timeScale = 0.3f;
            // The tag decides the result: a Player calls GameWin, passing its number in a
            // two-player fight, and any other fighter calls GameOver.
            if (GameController.instance.multiPlayer)
            {
                GameController.instance.GameWin(playerNumber);
            }
            else
            {
                GameController.instance.GameWin();
            }
        }
        else
        {
            Time.timeScale = 0.3f;
            GameController.instance.GameOver();
        }
    }

    private void HitEffect()
    {
        hitParticle.SetActive(true);

        Invoke("DisableHitEffect", 0.1f);
    }

    private void DisableHitEffect()
    {
        hitParticle.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("HeadCollider"))
        {
            isHeadGrounded = true;
        }
        else if ((col.name.Contains("Attack") || col.name.Contains("Super")) && col.GetComponentInParent<Player>() != this)
        {
            TakeHit(col.gameObject);
        }
    }

    public void Super1()
    {
        power = 0;
        // With power already set to 0, UpdatePower(0) moves the bar from 0 to 0 and cannot enable
        // the super again.
        UpdatePower(power);

        DisableSuper();
        onSuperEffect = true;
        // The attacker lunges with an impulse of twice the matching superForce value along
        // -transform.right.
        rBody.AddRelativeForce(-transform.right * superForce.x * 2f, ForceMode2D.Impulse);
        animCntrl.SetTrigger("super1");

        Invoke("DisableSuperEffect", 1f);
    }
    
    public void Super2()
    {
        power = 0;
        UpdatePower(power);

        DisableSuper();
        onSuperEffect = true;
        rBody.AddRelativeForce(-transform.right * superForce.y * 2f, ForceMode2D.Impulse);
        animCntrl.SetTrigger("super2");

        Invoke("DisableSuperEffect", 1f);
    }

    public void EnableSuper()
    {
        canSuper = true;

        if (isInputPlayer)
        {
            GameController.instance.uiControl.EnableSuper();
        }
        
        // The super window closes after 5 seconds if it is not used; DisableSuper leaves power
        // unchanged.
        Invoke("DisableSuper", 5f);
    }

    public void DisableSuper()
    {
        canSuper = false;

        if (isInputPlayer)
        {
            GameController.instance.uiControl.DisableSuper();
        }
    }

    private void DisableSuperEffect()
    {
        onSuperEffect = false;
    }

    public void UpdatePower(int powerAmount)
    {
        // Power grows only while it is below 100, so it can pass 100. With powerIncreaseRate 20,
        // going from 80 to 100 enables the super, and 90 would become 110.
        if (power < 100)
        {
            GameController.instance.uiControl.UpdatePlayerPower(power, power + powerAmount, playerNumber);

            power += powerAmount;

            if (power >= 100)
            {
                EnableSuper();
            }
        }
    }
}
