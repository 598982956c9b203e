using UnityEngine;

// Functions handling sprite manipulation.
public class BattlerSprite : MonoBehaviour, IBattlerSprite
{
    public SpriteRenderer sprite;
    public SpriteAnimator animator;
    public Sprite liveSprite;
    public Sprite deadSprite;

    private Battler battler;
    private Color baseColor;
    private Color originalColor;    


    // State enums
    enum SpriteColorState { Idle, FadeColor, FlashColor }
    private SpriteColorState colorState = SpriteColorState.Idle;

    enum SpriteMoveState { Idle, Move, Shake, MoveAlongCurve }
    private SpriteMoveState moveState = SpriteMoveState.Idle;

    enum SpriteRotateState { Idle, Rotate }
    private SpriteRotateState rotateState = SpriteRotateState.Idle;

    enum SpriteScaleState { Idle, Scaling }
    private SpriteScaleState scaleState = SpriteScaleState.Idle;



    // Material for controlling shader
    private Material mat;



    // Store original position for returning home
    private Vector3 originalPosition;

    // Store target position for moving function
    private Vector3 targetPosition;

    // Used internally to calculate shake and move
    private float moveSpeed;

    // Used for moving on curves
    private Vector3 curveStartPosition;
    private Vector3 curveMidpointPosition;
    private float curveDuration;

    // Used for rotation on a free 3D axis
    private Vector3 originalRotationAngles;
    private float rotationDuration;
    private Vector3 rotateSpeed;
    private Vector3 rotationAnglesCurrent;
    private Vector3 rotationAnglesTarget;

    // Shake function sets parameters
    private float shakePower;
    private Vector3 shakeHomePosition;

    // Sway functions
    private bool swayWhileIdle;
    private float swayPower;
    private float currentSwayX;
    private Vector3 swayHome; 

    // Flash color, flash tint, flash shine functions
    private float totalFlashTime;  
    private Color tintColor;
    private Color shineColor;   
    private Color baseTintColor;
    private Color baseShineColor;

    // Fade color function
    private float totalFadeTime;
    private Color fadeColor;
    

    // Store original scale for returning home
    private Vector3 baseScale;
    private Vector3 targetScale;
    private float scaleSpeed;

    // For controlling animation state times
    private float colorStateTimer;    
    private float moveStateTimer;
    private float rotateStateTimer;
    private float scaleStateTimer;
    



    #region Life Cycle
    private void Awake()
    {
        RegisterBattler();

        SetBaseScale();

        // Captured before any rotation call, so ResetRotation returns to this pose.
        originalRotationAngles = sprite.transform.rotation.eulerAngles;

        baseColor = sprite.color;
        originalColor = sprite.color;

        // Home and the z used by every move come from the world position at Awake, so a battler
        // placed later keeps its first z.
        originalPosition = transform.position;

        // Cache these off for later
        mat = sprite.material;
        // Shader property values read once and restored when a flash ends; the material needs
        // _Color and _Shine.
        baseTintColor = mat.GetColor("_Color");
        baseShineColor = mat.GetColor("_Shine"); 
    }

    // Update all animations based on current states
    private void Update()
    {         
        // Color, move, rotate and scale run as separate state machines, so one of each can run in
        // the same frame.
        switch(colorState)
        {
            case SpriteColorState.FadeColor:
                UpdateFade();
                break;

            case SpriteColorState.FlashColor:
                UpdateFlash();
                break;
        }

        switch(moveState)
        {            
            case SpriteMoveState.Idle:

                if(swayWhileIdle)
                {
                    UpdateSway();
                }

                break;            

            case SpriteMoveState.Move:
                UpdateMove();
                break;

            case SpriteMoveState.Shake:
                UpdateShake();
                break;

            case SpriteMoveState.MoveAlongCurve:
                UpdateMoveAlongCurve();
                break;   
        }

        switch(rotateState)
        {
            case SpriteRotateState.Rotate:
                UpdateRotate();
                break;
        }

        switch(scaleState)
        {
            case SpriteScaleState.Scaling:
                UpdateScale();
                break;
        }
    }

    // Store a reference to the Battler that owns this object
    private void RegisterBattler()
    {
        battler = GetComponent<Battler>();
        battler.sprite = this;
    }
    #endregion

    #region Update functions
    private void UpdateFade()
    {
        // Lerp between BaseColor and FadeColor for total fade time
        sprite.color = Color.Lerp(baseColor, fadeColor, Mathf.PingPong(colorStateTimer / totalFadeTime, 1));

        // Advance new color        
        colorStateTimer += Time.deltaTime;

        // End the state if necessary
        if(colorStateTimer >= totalFadeTime)
        {
            colorState = SpriteColorState.Idle;
            colorStateTimer = 0;           

            // The faded color becomes the new base, so later fades start from it.
            baseColor = fadeColor;
            sprite.color = fadeColor;
        }
    }

    private void UpdateFlash()
    {
        // Lerp between BaseTintColor and TintColor for total fade time
        mat.SetColor("_Color", Color.Lerp(baseTintColor, tintColor, Mathf.PingPong(colorStateTimer / totalFlashTime * 2, 1)));

        // Lerp between BaseShineColor and ShineColor for total fade time
        mat.SetColor("_Shine", Color.Lerp(baseShineColor, shineColor, Mathf.PingPong(colorStateTimer / totalFlashTime * 2, 1)));

        // Advance new color        
        colorStateTimer += Time.deltaTime;

        // End the state if necessary        
        if(colorStateTimer >= totalFlashTime)
        {
            StopFlashColor();
        }
    }

    private void UpdateTint()
    {
    }

    private void UpdateShine()
    {
    }

    private void UpdateSway()
    {
        // ping pongs between -swayPower and swayPower
        float oldSwayX = currentSwayX;
        // Takes seven seconds of game time for each unit of travel; only the change from the last
        // offset is applied, so other local moves are kept.
        currentSwayX = Mathf.PingPong(Time.time / 7, swayPower * 2) - swayPower;             
        sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x - oldSwayX + currentSwayX, sprite.transform.localPosition.y, sprite.transform.localPosition.z);         
    } 

    private void UpdateShake()
    {
        // The offset always comes from the shake home, never from the last frame. Random.Range
        // with ints returns -7 to 7, so the jitter runs both ways on x and y.
        sprite.transform.localPosition = shakeHomePosition + 
                                       (new Vector3(Random.Range(-7, 8), Random.Range(-7, 8), 0)) *        
                                       shakePower * Time.deltaTime;

        moveStateTimer -= Time.deltaTime;
        if(moveStateTimer <= 0)
        {
            StopShake();   
        }
    }    

    private void UpdateMove()
    {
        // Move towards the target position
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);

        // End the state if necessary        
        if(Vector3.Distance(transform.position, targetPosition) < 0.05f)
        {
            transform.position = targetPosition;
            moveState = SpriteMoveState.Idle;   
            moveSpeed = 0;         
        }
    }

    private void UpdateMoveAlongCurve()
    {
        // Move along a point and a midpoint curve from start to end
        moveStateTimer += Time.deltaTime * (1 / curveDuration);

        Vector3 A = Vector3.Lerp(curveStartPosition, curveMidpointPosition, moveStateTimer);
        Vector3 B = Vector3.Lerp(curveMidpointPosition, targetPosition, moveStateTimer);

        transform.position = Vector3.Lerp(A,B, moveStateTimer);

        Debug.Log(Vector3.Distance(transform.position, targetPosition));

        if(moveStateTimer >= 1)
        {        
            // Move to target position
            transform.position = targetPosition; 
            moveState = SpriteMoveState.Idle;
        }
    }

    private void UpdateRotate()
    {
        // Rate based on speed per second
        Vector3 speed = rotateSpeed * Time.deltaTime;

        // Rotate sprite
        sprite.transform.Rotate(speed);   

        // Increments
        rotateStateTimer += Time.deltaTime;
        if(rotateStateTimer >= rotationDuration)
        {
            rotateState = SpriteRotateState.Idle;
            rotateStateTimer = 0;
            rotationDuration = 0;

            // Correct rotation to target
            sprite.transform.rotation =  Quaternion.Euler(rotationAnglesTarget);
        }        
    }

    private void UpdateScale()
    {        
        sprite.transform.localScale = Vector3.MoveTowards(sprite.transform.localScale, targetScale, scaleSpeed * Time.deltaTime);
        scaleStateTimer -= Time.deltaTime;

        // End the state if necessary        
        if(scaleStateTimer <= 0)
        {
            sprite.transform.localScale = targetScale;            
            scaleStateTimer = 0;
            scaleState = SpriteScaleState.Idle;
        }
    }
    #endregion

    #region Visual Functions
    public void FlipSprite(bool flipX=true, bool flipY=true)
    {
        if(flipX == true)
        {
            sprite.flipX = !sprite.flipX;
        }

        if(flipY == true)
        {
            sprite.flipY = !sprite.flipY;
        }        
    }

    public void SetSpriteFlip(bool flipX = false, bool flipY = false)
    {
        sprite.flipX = flipX;
        sprite.flipY = flipY;
    }
    #endregion

    #region Scale Functions
    /// <summary>
    /// Save the sprite's starting local scale
    /// </summary>
    private void SetBaseScale()
    {
        baseScale = sprite.transform.localScale;
    }

    /// <summary>
    /// Set the target scale positions and scale speed needed to
    /// get there over the duration selected
    /// </summary>
    public void SetScale(float sizeFactor, float duration)
    {
        // Calls made while scaling are ignored, not queued.
        if(scaleState == SpriteScaleState.Scaling)
        {
            return;
        }

        if(duration > 0)
        {
            // Apply scaleFactor to base scale (ignoring z scale)
            targetScale = baseScale * sizeFactor;
            // Z keeps the base value, so a factor of 2 on scale (1,1,1) gives (2,2,1).
            targetScale.z = baseScale.z;

            // Speed is set so MoveTowards covers the distance just as the timer runs out;
            // scaleSpeed is not updated afterward.
            scaleSpeed = Vector3.Distance(targetScale, sprite.transform.localScale) / duration;

            scaleStateTimer = duration;

            scaleState = SpriteScaleState.Scaling;
        }
        else
        {
            // Instant scale does not touch the Scaling state or timer.
            sprite.transform.localScale = baseScale * sizeFactor;
        }        
    }

    /// <summary>
    /// Scale back to base scale, similar to ResetToOriginalColor.  It simply
    /// calls SetScale with 1 as the input again.
    /// </summary>
    public void RevertScale(float duration)
    {
        SetScale(1, duration);
    }

    /// <summary>
    /// Instantly apply the input scale to the sprite
    /// </summary>
    public void ScaleInstantly(float sizeFactor)
    {
        SetScale(sizeFactor, 0);
    }

    /// <summary>
    /// Reset the sprite's scale back to base in one frame
    /// </summary>
    public void RevertScaleInstantly()
    {
        SetScale(1, 0);
    }
    #endregion

    #region Rotation Functions
    /// <summary>
    /// Basic function to rotate a sprite on the z (depth) axis.
    /// </summary>
    /// <param name="degrees">Target final z rotation degree</param>
    /// <param name="duration">Time to take before reaching that rotation</param>
    public void RotateSpriteZ(float degrees, float duration)
    {
        FreeRotateSprite(Vector3.forward * degrees, duration);
    }

    /// <summary>
    /// Free movement rotation to a new rotation on all axes
    /// </summary>
    /// <param name="rotationAngles">Target degree vector</param>
    /// <param name="duration">Time to take before reaching that rotation</param>
    public void FreeRotateSprite(Vector3 rotationAngles, float duration)
    {
        // Start new rotation
        if(duration > 0)
        {
            rotateState = SpriteRotateState.Rotate;
            rotationDuration = duration;

            // Store current angles         
            rotationAnglesCurrent = sprite.transform.rotation.eulerAngles;
            
            // Apply target angles
            rotationAnglesTarget = rotationAngles;
        
            // Store target angles and speed            
            rotateSpeed = new Vector3(rotationAnglesTarget.x - rotationAnglesCurrent.x, 
                                      rotationAnglesTarget.y - rotationAnglesCurrent.y, 
                                      rotationAnglesTarget.z - rotationAnglesCurrent.z) / duration;


        }
        // Instantly apply the change (one frame)
        else
        {
            sprite.transform.rotation = Quaternion.Euler(rotationAngles);
        }
        
    }

    /// <summary>
    /// Simple function to rotate a sprite back to its starting rotation.
    /// </summary>
    /// <param name="time">Time to rotate over</param>
    public void ResetRotation(float time)
    {
        FreeRotateSprite(originalRotationAngles, time);
    }
    #endregion

    #region Color Functions
    public void SetSprite(Sprite newSprite)
    {
        sprite.sprite = newSprite;
    }


    /// <summary>
    /// Updates the base sprite color and updates it with a fade if necessary.
    /// </summary>
    /// <param name="newColor">The color the sprite should be by default</param>
    /// <param name="time">The time in seconds to reach that color from the old color</param>
    public void SetColor(Color newColor, float time = 0)
    {
        // Don't apply a color while flashing
        if(colorState == SpriteColorState.FlashColor)
        {
            StopFlashColor();
        }     

        // Fade between old and new over time
        if(time > 0)
        {
            // The fade starts from baseColor, not the color now on screen.
            colorState = SpriteColorState.FadeColor;
            fadeColor = newColor;
            colorStateTimer = 0;
            totalFadeTime = time;          
        }
        // Set sprite to color instantly
        else
        {
            sprite.color = newColor;      

            // Save the sprite color if set instantly
            baseColor = newColor;    
        }
    }

    /// <summary>
    /// Revert the battle to it's original color at Awake(), over time.
    /// </summary>
    public void ResetToOriginalColor(float time)
    {
        SetColor(originalColor, time);
    }

    /// <summary>
    /// Flashes a tint and a shine color on the sprite material
    /// </summary>
    /// <param name="newTintColor">The new color tint</param>
    /// <param name="newShineColor">The new shine color tint</param>
    /// <param name="time">The external time (in seconds) for the flash to occur</param>
    public void FlashColor(Color newTintColor, Color newShineColor, float time)
    {
        // Only starts from Idle; a flash asked for during a fade or another flash is dropped.
        if(colorState == SpriteColorState.Idle)
        {
            colorState = SpriteColorState.FlashColor;
            colorStateTimer = 0;
            totalFlashTime = time;
            tintColor = newTintColor;
            shineColor = newShineColor;           

            return;
        }
    }

    public void StopFlashColor()
    {
        colorState = SpriteColorState.Idle;
        mat.SetColor("_Color", baseTintColor);
        mat.SetColor("_Shine", baseShineColor);
        colorStateTimer = 0;
        totalFlashTime = 0;
    }
    #endregion Color Functions

    #region Animation
    public void PlayAnimation(string animationName, bool loop)
    {
        animator.Play(animationName, loop);
    }
    #endregion Animation

    #region Movement Styles
    public void PlayShake(float power, float length, bool overrideShake=false)
    {
        ResetSway();

        // Home is only taken when not already shaking, so an overriding shake does not save a
        // shaken offset as home.
        if(moveState != SpriteMoveState.Shake)
        {
            shakeHomePosition = sprite.transform.localPosition;
        }
        
        // only shake if not shaking or hit is stronger
        if(moveState == SpriteMoveState.Idle || 
        (overrideShake == true && moveState == SpriteMoveState.Shake))
        {
            shakePower = power;
            moveStateTimer = length;
            moveState = SpriteMoveState.Shake;
        }  
    }

    public void StopShake()
    {
        sprite.transform.localPosition = shakeHomePosition;
        moveState = SpriteMoveState.Idle;   
        moveStateTimer = 0;
    }

    public void StartSway(float newSwayPower = 0.2f)
    {
        currentSwayX = 0;
        swayPower = newSwayPower;
        swayWhileIdle = true;
    }

    public void StopSway()
    {
        ResetSway();

        swayWhileIdle = false;     
    }

    // Return to center from last ping
    private void ResetSway()
    {
        // Removes the sway offset so the next move or shake starts from the centered spot.
        sprite.transform.localPosition = sprite.transform.localPosition - (Vector3.right * currentSwayX);
        currentSwayX = 0; 
    }

    // Move to target position based on a speed
    public void MoveToPosition(Vector3 newPosition, float speed=2)
    {
        ResetSway();

        // If moving after a shake, stop the shake
        if(moveState == SpriteMoveState.Shake)
        {
            StopShake();
        }

        targetPosition = newPosition;
        // Preserve the original z position to maintain sprite order
        targetPosition.z = originalPosition.z;
        moveSpeed = speed;

        moveState = SpriteMoveState.Move;

        return;
    }

    // Move to a target position over a certain amount of time
    // with the time starting right after the input is used
    public void MoveToPositionOverTime(Vector3 newPosition, float duration=1)
    {
        ResetSway();

        // If moving after a shake, stop the shake
        if(moveState == SpriteMoveState.Shake)
        {
            StopShake();
        }

        targetPosition = newPosition;
        // Preserve the original z position to maintain sprite order
        targetPosition.z = originalPosition.z;

        // Speed is set so the distance is covered in the duration. 6 units over 2 s gives 3 per
        // second.
        moveSpeed = Vector3.Distance(transform.position, targetPosition) / duration;

        moveState = SpriteMoveState.Move;

        return;
    }

    // Move along a bezier curve
    public void MoveToPositionOverTimeWithCurve(Vector3 newPosition, Vector3 midpoint, float duration=1)
    {
        ResetSway();

        // If moving after a shake, stop the shake
        if(moveState == SpriteMoveState.Shake)
        {
            StopShake();
        }

        // Start with the current position
        curveStartPosition = transform.position;

        // Set target positions
        // The midpoint is where the curve will turn
        curveMidpointPosition = midpoint;
        // Preserve the original z position to maintain sprite order
        curveMidpointPosition.z = originalPosition.z;

        targetPosition = newPosition;
        // Preserve the original z position to maintain sprite order
        targetPosition.z = originalPosition.z;

        // Reset timer
        moveStateTimer = 0;

        // Store curve time
        curveDuration = duration;

        // Begin motion
        moveState = SpriteMoveState.MoveAlongCurve;

        return;
    }

    public void MoveInDirection(Vector3 moveVector, float speed=2)
    {
        // The offset is added to the root transform's position, not the sprite child's.
        MoveToPosition(this.transform.position + moveVector, speed);
    }

    public void MoveToHome(float speed = 2)
    {
        // Home is the Awake position, and its z is kept.
        MoveToPosition(originalPosition, speed);
    }
    #endregion Movement Styles

    #region Sprite Getters
    // -Their Commenting is Self Explanatory-
    public Sprite GetLiveSprite()
    {
        return liveSprite;
    }

    public Sprite GetDeadSprite()
    {
        return deadSprite;
    }

    public Vector3 GetSpritePosition()
    {
        return sprite.transform.position;
    }
    public Vector3 GetHomePosition()
    {
        return originalPosition;
    }

    public SpriteRenderer GetSpriteRenderer()
    {
        return sprite;
    }

    public SpriteAnimator GetSpriteAnimator()
    {
        return animator;
    }

    public Color GetSpriteColor()
    {
        return baseColor;
    }

    public Transform GetSpriteTransform()
    {
        return sprite.transform;
    }
    #endregion
}
