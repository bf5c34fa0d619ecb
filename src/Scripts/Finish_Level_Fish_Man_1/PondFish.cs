/*
 * Drives a pond fish that idles by swimming between random swim points and, on a "drainpond"
 * message on the "level4" channel, swims through the drain points in order, then turns on the
 * fisherman's cutscene trigger. Update acts as a small state machine on shared flags: while a move
 * is active it lerps from _startPos to _targetPos over _moveTime, and otherwise the idle timer or
 * the drain index chooses the next move. StartJump arcs the fish into the fisherman's left hand
 * and equips it there. StartThrow unequips it and tosses it away. The sprite and sound helpers are
 * public entry points for outside callers.
 */
using UnityEngine;

public class PondFish : CarriedObject
{
    public Transform[] swimPoints;
    public Transform[] drainPoints;
    public GameObject sprites;

    public AnchoredLineRenderer fishingLine;
    public Transform mouth;

    public NPC fisherman;
    public Transform fishermanHand;

    public GameObject trail;

    public CutsceneTrigger fishermanCutsceneTrigger;

    public Animator spritesAnim;
    public Animator actorAnim;

    public AudioClip fishPlop;
    public AudioClip fishSplash;
    public AudioClip fishThrow;
    public AudioClip[] fishSwim;

    public float swimTime = 2f;
    public float drainTime = 2f;
    public float idleTime = 4f;

    /// <summary>
    /// Progress of the current move: Update lerps with _moveTimer / _moveTime and ends the move
    /// once the timer reaches _moveTime.
    /// </summary>
    float _moveTime, _moveTimer;
    bool _moving;

    Vector3 _startPos, _targetPos;

    /// <summary>
    /// Extra vertical offset, between 0 and about -2, added on top of the lerped position while the
    /// fish is over ice; it never builds up in the position because the lerp resets the position
    /// every frame.
    /// </summary>
    float _iceYMod;

    /// <summary>
    /// Height captured in Start; every swim target uses it, so the fish stays at this height
    /// whatever height a swim or drain point has.
    /// </summary>
    float _originalY;

    bool _drainStarted, _drainFinished;
    /// <summary>
    /// Index of the drain point being swum to; Drain starts at 0 and Update advances it each time a
    /// drain move ends.
    /// </summary>
    int _drainIndex;

    float _idleTimer;

    bool _jumpStarted;
    bool _throwStarted, _throwFinished;

    AudioSource _audioSource;

    override protected void Start()
    {
        if (!actorAnim)
        {
            Debug.Log("actorAnim needs to be applied in the inspector!");
        }

        if(!spritesAnim)
        {
            Debug.Log("spritesAnim needs to be applied in the inspector!");
        }

        _audioSource = GetComponent<AudioSource>();
        // OnDestroy removes the same handler from the same channel.
        Messenger.instance.Subscribe("level4", OnMessage);
        hand = Hand.Left;

        _originalY = transform.position.y;
    }

    override protected void Update()
    {
        if (_moving)
        {
            // Fraction of the move done, from 0 towards 1.
            float amount = _moveTimer / _moveTime;

            transform.position = Vector3.Lerp(_startPos, _targetPos, amount);

            // During the jump the fish arcs and rolls: at amount 0.5 the sine term lifts it 4
            // units and the roll is 180 degrees, and the lift returns to 0 as the roll reaches 360
            // degrees at the end.
            if(_jumpStarted && !_throwStarted)
            {
                float sin = Mathf.Sin(amount * Mathf.PI);
                transform.position += Vector3.up * sin * 4f;

                float z = amount * 360f;
                transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, 0f, z);

                // Once past the top of the arc, the fishing line is hidden.
                if(amount > 0.5f && fishingLine.gameObject.activeInHierarchy)
                {
                    fishingLine.gameObject.SetActive(false);
                }
            }
            else
            {
                // Probes 2.5 units ahead along the direction of travel, so the fish starts to dip
                // before it reaches the ice.
                Vector3 offset = transform.position + (_targetPos - _startPos).normalized * 2.5f;
                var isOnIce = Liquids.instance.IsIce(offset, 0.3f);
                if (isOnIce)
                {
                    trail.SetActive(false);

                    // The offset sinks at 8 units per second, so after about 0.25 s over ice it
                    // reaches -2; the check comes before the subtraction, so it can end slightly
                    // below -2.
                    if (_iceYMod > -2f)
                    {
                        _iceYMod -= Time.deltaTime * 8f;
                    }

                    transform.position += new Vector3(0, _iceYMod, 0);
                }
                else
                {
                    // Off the ice the offset climbs back at the same rate, and the trail returns
                    // only once the offset is at or above 0.
                    if (_iceYMod < 0)
                    {
                        _iceYMod += Time.deltaTime * 8f;

                        transform.position += new Vector3(0, _iceYMod, 0);

                        if (_iceYMod >= 0f)
                        {
                            trail.SetActive(true);
                        }
                    }
                }
            }
            

            _moveTimer += Time.deltaTime;

            if(_moveTimer >= _moveTime)
            {
                _moving = false;

                // A finished jump hands the fish to the fisherman; rotations are reset first so it
                // is equipped upright.
                if(_jumpStarted && !_throwStarted)
                {
                    fisherman.activeHand = Hand.Left;
                    sprites.transform.localRotation = Quaternion.identity;
                    transform.rotation = Quaternion.identity;
                    EquipTo(fisherman);
                }
                else if(_throwStarted && !_throwFinished)
                {
                    _throwFinished = true;
                }
            }

            spritesAnim.SetBool("Moving", _moving);
        }
        else if(!_drainStarted)
        {
            // Idle: every idleTime seconds a new swim point is chosen.
            _idleTimer += Time.deltaTime;
            if(_idleTimer >= idleTime)
            {
                _idleTimer = 0f;

                Vector3 p = swimPoints[UnityEngine.Random.Range(0, swimPoints.Length)].position;

                // Draws again until the point is at least 2 units away, so the fish does not pick
                // the spot it is already at.
                while(Vector3.Distance(p, transform.position) < 2f)
                {
                    p = swimPoints[UnityEngine.Random.Range(0, swimPoints.Length)].position;
                }

                SwimToPoint(p, swimTime);
            }
        }
        else if (!_drainFinished)
        {
            // This branch runs only on frames when no move is active, so each finished drain move
            // leads to the next point; after the last one the cutscene trigger is switched on and
            // the fish stays put.
            _drainIndex++;

            if (_drainIndex < drainPoints.Length)
            {
                SwimToPoint(drainPoints[_drainIndex].position, drainTime);
            }
            else
            {
                _drainFinished = true;
                fishermanCutsceneTrigger.gameObject.SetActive(true);
            }
        }

        // After a throw the sprites, which MoveSpritesForward or MoveSpritesBackward set below the
        // root, rise back at 1.5 units per second and snap to local zero.
        if(_throwStarted)
        {
            if(sprites.transform.localPosition.y < 0f)
            {
                sprites.transform.localPosition += new Vector3(0, Time.deltaTime * 1.5f, 0);

                if(sprites.transform.localPosition.y > 0f)
                {
                    sprites.transform.localPosition = Vector3.zero;
                }
            }
        }
    }

    void SwimToPoint(Vector3 p, float time)
    {
        _moveTimer = 0;
        _moveTime = time;

        // Only x and z come from the point.
        _targetPos = new Vector3(p.x, _originalY, p.z);
        _startPos = transform.position;
        _moving = true;

        // Range(0, 2) on ints gives 0 or 1, so one of the first two swim clips plays.
        _audioSource.PlayOneShot(fishSwim[UnityEngine.Random.Range(0,2)]);

        // A positive x scale counts as facing left; the sprite is mirrored by negating x only when
        // the facing and the direction of travel disagree.
        bool facingLeft = sprites.transform.localScale.x > 0f;
        bool targetLeft = _targetPos.x < _startPos.x;

        if (facingLeft != targetLeft)
        {
            sprites.transform.localScale = new Vector3(-1f * sprites.transform.localScale.x, sprites.transform.localScale.y, sprites.transform.localScale.z);
        }
    }
    
    void OnMessage(Message m)
    {
        if(m.message == "drainpond")
        {
            Drain();
        }
    }

    /// <summary>
    /// The first leg uses swimTime and later legs use drainTime.
    /// </summary>
    void Drain()
    {
        _drainStarted = true;
        SwimToPoint(drainPoints[0].position, swimTime);
    }

    void OnDestroy()
    {
        if(Messenger.instance)
            Messenger.instance.Unsubscribe("level4", OnMessage);
    }

    public void EnableAnimator()
    {
        actorAnim.enabled = true;
    }

    public void AttachToLine()
    {
        fishingLine.target = mouth;
    }

    /// <summary>
    /// Sets up the jump that the _moving branch plays: a 0.75 s move to 1 unit above and 3 units
    /// towards negative z of the fisherman's left hand, with actorAnim disabled while the code
    /// moves the fish.
    /// </summary>
    public void StartJump()
    {
        fishermanHand = fisherman.stickman.leftHandWorld.transform;

        actorAnim.enabled = false;
        _jumpStarted = true;
        _moving = true;

        _startPos = transform.position;
        _targetPos = fishermanHand.position + new Vector3(0f, 1f, -3f);
        _moveTime = 0.75f;
        _moveTimer = 0f;

        trail.SetActive(false);
        sprites.SetActive(true);

        spritesAnim.SetTrigger("Carry");

        _audioSource.PlayOneShot(fishPlop);
    }

    /// <summary>
    /// Releases the fish and moves it over 0.75 s to 5 units further along x, 5 units back along z,
    /// at height -0.52; it is unparented so it no longer follows its former parent.
    /// </summary>
    public void StartThrow()
    {
        spritesAnim.SetTrigger("Throw");

        fisherman.Unequip(false);
        // With _throwStarted set, Update takes the ice-probing path instead of the arc, and the
        // end of the move sets _throwFinished.
        _throwStarted = true;
        _moving = true;

        _startPos = transform.position;
        _targetPos = new Vector3(transform.position.x + 5, -0.52f, transform.position.z - 5f);
        _moveTime = 0.75f;
        _moveTimer = 0f;

        transform.parent = null;

        _audioSource.PlayOneShot(fishThrow);
    }

    public void MoveSpritesForward()
    {
        sprites.transform.localPosition = new Vector3(0, -1.7f, -8f);
        sprites.transform.localScale = Vector3.one * 1.75f;
    }

    public void MoveSpritesBackward()
    {
        sprites.transform.localPosition = new Vector3(0, -2f, 0f);
        sprites.transform.localScale = Vector3.one * 2f;
    }

    public void PlaySoundSwim()
    {
        _audioSource.PlayOneShot(fishSwim[UnityEngine.Random.Range(0, 2)]);
    }

    public void PlaySoundSplash()
    {
        _audioSource.PlayOneShot(fishSplash);
    }
}
