/*
 * Runs a giant snake boss. After StartWakeUp enables its trigger colliders and StartMoving sets
 * isMove, UpdateAlive creeps the root towards target while the body sways across the player's z
 * and the segments move in timed bursts. StartHissCharge pauses the crawl for a wind-up and a
 * short dash to chargePoint. Once isFinalCharge is set, the boss instead repeats a cycle of lining
 * up with the player, rearing and lunging along x, then falling back; if the player is inside the
 * barrel trigger at that moment, DeathSequence ends the fight. isDead, isMove and isHissCharge are
 * the shared flags that gate these paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnakeBoss : Enemy {

    public bool isMove, isHissCharge, isCharge, isDead, isFinalCharge, isRearup;
    public float speedCharge;
    public NPC farmer, scientist;
    public Vector3 chargePoint;
    public Transform target;
    public GameObject snakeBody;
    public SnakeBossKillZone killZone;
    public PlayerTrigger barrel;
    public GameObject[] triggers;
    public Transform cameraFollowPoint;
    public GameObject[] evilBushlings;
    public AudioClip segmentsLoop1, segmentsLoop2, breathIntro, impactPlayer;

    PageFragments _pageFragments;

    Vector3 _playerPosition;
    Vector3 _swayPointUp, _swayPointDown, _swayPointMiddle, _fallbackPoint, _finalChargeHorizontal, _finalChargeVertical, _pageFragmentsPoint;
    /// <summary>
    /// Sway tuning: the sway points sit _swayRadius (10) to either side of the player in z, 20
    /// units apart, so _swayRangeLess and _swayRangeGreater turn the body round 0.5 units short of
    /// either end.
    /// </summary>
    float _speedForward = 2f, _speedFallback = 10f, _swayRadius = 10f, _swayRangeLess = 0.5f, _swayRangeGreater = 19.5f, _distanceFromSwayMiddle, _distanceCameraTarget;
    float _moveTimer, _speedSway, _swayPosition;
    float _timerFinalRearup, _timeDuringFinalRearup = 2f;
    public MovingTileLineRenderer[] snakeParts;
    public SnakeSection snakeSection;
    public LocalLineInstantiator snakeInstantiator;
    bool _isSwayingUp = false, _setFinalChargeTarget, _inRangeVertical;
    /// <summary>
    /// Length of one segment-movement cycle in seconds; the segments move during the first 1.35 s
    /// of it.
    /// </summary>
    float _timerSegmentsMove, _timeDuringSegmentsMove = 1.833f;
    bool _isSegmentsMove, _destroyBushlings;

    protected override void Start() 
    {
        base.Start();

        // Pins target to the boss's own height and depth so the forward crawl changes only x;
        // chargePoint defaults to 15 units ahead along x.
        target.position = new Vector3(target.position.x, transform.position.y, transform.position.z);
        chargePoint = new Vector3(transform.position.x + 15, target.position.y, target.position.z);
        speedCharge = 5f;

        _speedSway = _distanceFromSwayMiddle * 1.25f / 1f; // desiredSpeed / 1 second

        _audioSource = GetComponent<AudioSource>();

        // The page fragments stay hidden as a child until DeathSequence releases them.
        _pageFragments = GetComponentInChildren<PageFragments>();
        if(_pageFragments)
        {
            _pageFragments.gameObject.SetActive(false);
        }

        // The triggers stay inert until StartWakeUp enables them; each entry needs a Collider.
        for (int i = 0; i < triggers.Length; i++)
        {
            triggers[i].GetComponent<Collider>().enabled = false;
        }
    }

    protected override void UpdateAlive() 
    {
        if (isMove && !isDead && !isHissCharge) 
        {
            // The sway points are rebuilt every frame at the body's current x and y, so they
            // follow both the crawl and the player's z.
            _playerPosition = Player.instance.transform.position;
            _swayPointUp = new Vector3(snakeBody.transform.position.x, snakeBody.transform.position.y, _playerPosition.z + _swayRadius);
            _swayPointDown = new Vector3(snakeBody.transform.position.x, snakeBody.transform.position.y, _playerPosition.z - _swayRadius);
            _swayPointMiddle = Vector3.Lerp(_swayPointUp, _swayPointDown, 0.5f);
            _swayPosition = Vector3.Distance(snakeBody.transform.position, _swayPointUp);
            _distanceFromSwayMiddle = Vector3.Distance(snakeBody.transform.position, _swayPointMiddle);
            // Sway speed scales with distance from the middle: 8 units out gives 10 units per
            // second, so the body slows as it nears the middle.
            _speedSway = _distanceFromSwayMiddle * 1.25f / 1f; // desiredSpeed / 1 second

            

            if (!isFinalCharge)
            {
                // At the start of each 1.833 s cycle, segmentsLoop1 plays and the segments move;
                // from 1.35 s they stop until the timer wraps back to 0.
                _timerSegmentsMove += Time.deltaTime;
                if (!_isSegmentsMove && _timerSegmentsMove >= 0f && _timerSegmentsMove < 1.35f)
                {
                    _isSegmentsMove = true;
                    _audioSource.PlayOneShot(segmentsLoop1);
                }
                else if(_isSegmentsMove && _timerSegmentsMove >= 1.35f)
                {
                    _isSegmentsMove = false;
                }

                if (_timerSegmentsMove >= _timeDuringSegmentsMove)
                {
                    _timerSegmentsMove = 0;
                }

                foreach(var snakePart in snakeParts)
                {
                    snakePart.move = _isSegmentsMove;
                }

                transform.position = Vector3.MoveTowards(transform.position, target.position, _speedForward * Time.deltaTime);
                // _swayPosition is the distance to the up point: a swing up ends within 0.5 of it,
                // and a swing down ends beyond 19.5 from it, which is within 0.5 of the down
                // point.
                if (_isSwayingUp) 
                {
                    if (_swayPosition >= _swayRangeLess) 
                    {
                        snakeBody.transform.position = Vector3.MoveTowards(snakeBody.transform.position, _swayPointUp, _speedSway * Time.deltaTime);
                    }
                    else 
                    {
                        _isSwayingUp = !_isSwayingUp;
                    }
                }
                else 
                {
                    if (_swayPosition <= _swayRangeGreater) 
                    {
                        snakeBody.transform.position = Vector3.MoveTowards(snakeBody.transform.position, _swayPointDown, _speedSway * Time.deltaTime);
                    }
                    else 
                    {
                        _isSwayingUp = !_isSwayingUp;
                    }
                }
            }
            else
            {
                // First frame of a final-charge cycle: rear up, aim at the player's z and freeze
                // the segments.
                if (!_setFinalChargeTarget) 
                {
                    _setFinalChargeTarget = true;
                    animator.SetTrigger("Rearup");
                    _finalChargeVertical = new Vector3(snakeBody.transform.position.x, snakeBody.transform.position.y, Player.instance.transform.position.z);
                    foreach(var snakePart in snakeParts)
                    {
                        snakePart.move = false;
                    }
                }
                else 
                {
                    if (!_inRangeVertical) 
                    {
                        // Within 1 unit of the player's z the body counts as lined up; until then
                        // the target z follows the player and the body closes in at speedCharge.
                        if (_finalChargeVertical.z + 1f > snakeBody.transform.position.z && _finalChargeVertical.z - 1 < snakeBody.transform.position.z) 
                        {
                            isRearup = true;
                            _inRangeVertical = true;

                            // The lunge point and the fallback point are 45 and 50 units behind
                            // the barrel in x, at the root's height and depth.
                            if (barrel)
                            {
                                _finalChargeHorizontal = new Vector3(barrel.transform.position.x - 45f, transform.position.y, transform.position.z);
                                _fallbackPoint = new Vector3(barrel.transform.position.x - 50f, transform.position.y, transform.position.z);

                                // The boss dies only if the player is in the barrel while the root
                                // is at or ahead of the fallback x; otherwise it attacks.
                                if (barrel.playerIsPresent && transform.position.x >= _fallbackPoint.x)
                                {
                                    StartCoroutine(DeathSequence());
                                }
                                else
                                {
                                    animator.SetBool("Attack", true);
                                }
                            }
                        }
                        else 
                        {
                            _finalChargeVertical = new Vector3(snakeBody.transform.position.x, snakeBody.transform.position.y, Player.instance.transform.position.z);
                            snakeBody.transform.position = Vector3.MoveTowards(snakeBody.transform.position, _finalChargeVertical, speedCharge * Time.deltaTime);
                        }
                    }
                    else 
                    {
                        if (isRearup) 
                        {
                            // Lunges along x for _timeDuringFinalRearup (2 s), then ends the
                            // attack.
                            transform.position = Vector3.MoveTowards(transform.position, _finalChargeHorizontal, speedCharge * Time.deltaTime);

                            _timerFinalRearup += Time.deltaTime;
                            if (_timerFinalRearup >= _timeDuringFinalRearup) 
                            {
                                _timerFinalRearup = 0f;

                                isRearup = false;
                                animator.SetBool("Attack", false);
                            }
                        }
                        else 
                        {
                            // Retreats at 10 units per second until it is at or behind the
                            // fallback x; the return delays the reset until then.
                            if (transform.position.x > _fallbackPoint.x) 
                            {
                                transform.position = Vector3.MoveTowards(transform.position, _fallbackPoint, _speedFallback * Time.deltaTime);
                                return;
                            }

                            // Clearing both flags makes the next frame start a new rear-up cycle.
                            _setFinalChargeTarget = false;
                            _inRangeVertical = false;
                        }
                    }
                }     
            }
        }
    }

    /// <summary>
    /// Deals 50 damage and plays the impact sound only while the kill zone reports the player
    /// inside.
    /// </summary>
    public void CheckKillZone()
    {
        if (killZone.inKillZone)
        {
            _audioSource.PlayOneShot(impactPlayer);
            Player.instance.Hurt(50f, DamageSource.Generic);
        }
    }

    public IEnumerator DeathSequence() 
    {
        // isDead stops UpdateAlive's movement, blocks StartHissCharge and stops body contact from
        // hurting the player.
        isDead = true;
        animator.SetTrigger("Eat");

        foreach (var snakePart in snakeParts)
        {
            snakePart.move = false;
        }
        
        // Waits until the barrel has been destroyed; Unity's null check on the destroyed object
        // ends the loop.
        while (barrel) 
        {
            yield return null;
        }

        farmer.SetStickman(StickmanVariant.Angry, true);
        scientist.SetStickman(StickmanVariant.Angry, true);

        yield return new WaitForSeconds(1.3f);

        if (_pageFragments)
        {
            _pageFragments.gameObject.SetActive(true);
            _pageFragments.transform.parent = null;
            _pageFragments.transform.rotation = Quaternion.identity;

            // The page fragments land 4 units past the kill zone in x, at height -1.4, keeping
            // their own z; MoveTowards at 80 units per second reaches the point exactly, which
            // ends the loop.
            _pageFragmentsPoint = new Vector3(killZone.transform.position.x + 4f, -1.4f, _pageFragments.transform.position.z);

            float distance = Vector3.Distance(_pageFragments.transform.position, _pageFragmentsPoint);
            while (distance > float.Epsilon)
            {
                _pageFragments.transform.position = Vector3.MoveTowards(_pageFragments.transform.position, _pageFragmentsPoint, 80f * Time.deltaTime);
                distance = Vector3.Distance(_pageFragments.transform.position, _pageFragmentsPoint);
                yield return null;
            }
        }

        yield return new WaitForSeconds(1f);

        // Makes the body's Rigidbody kinematic, so physics no longer moves it.
        snakeBody.GetComponent<Rigidbody>().isKinematic = true;

        // Both NPCs can talk again, using their idle text.
        farmer.speechTrigger.ignore = false;
        farmer.speechTrigger.useIdleText = true;
        farmer.SetStickman(StickmanVariant.Happy, true);

        scientist.speechTrigger.ignore = false;
        scientist.speechTrigger.useIdleText = true;
        scientist.SetStickman(StickmanVariant.Happy, true);

        snakeSection.Fade();

        // The boss music is dequeued and the town music is queued a second later.
        MusicController.instance.DequeueMusic(MusicQueue.Boss);
        yield return new WaitForSeconds(1f);
        MusicController.instance.QueueMusic(MusicQueue.Town);
    }

    public void StartWakeUp() 
    {
        animator.SetTrigger("WakeUp");
        animator.SetTrigger("Roar");
        farmer.SetStickman(StickmanVariant.Scared, true);
        scientist.SetStickman(StickmanVariant.Scared, true);

        if (Letterbox.instance)
        {
            Letterbox.instance.FadeFromBlack();
        }

        for(int i = 0; i < triggers.Length; i++)
        {
            triggers[i].GetComponent<Collider>().enabled = true;
        }

        // The flag keeps a repeated wake-up from destroying the bushlings again.
        if(!_destroyBushlings)
        {
            _destroyBushlings = true;
            for(int i = 0; i < evilBushlings.Length; i++)
            {
                Destroy(evilBushlings[i]);
            }
        }
    }

    public void StartMoving() 
    {
        isMove = true;
    }

    public void StartHissCharge() 
    {
        if (!isDead) 
        {
            StartCoroutine(HissChargeSequence());
        }
    }

    /// <summary>
    /// Stops the crawl and plays a 1.25 s charge wind-up; unless isFinalCharge is set, it then
    /// dashes towards chargePoint for 1.25 s and resumes moving. isCharge marks the dash, and
    /// during it body contact deals 50 damage instead of starting the grab.
    /// </summary>
    public IEnumerator HissChargeSequence() 
    {
        isHissCharge = true;
        isMove = false;
        animator.SetTrigger("Charge");
        animator.SetBool("Move", false);

        yield return new WaitForSeconds(1.25f);

        if (!isFinalCharge) 
        {
            isCharge = true;

            float time = 0f;
            float distanceToCharge = Vector3.Distance(transform.position, chargePoint);

            while (time < 1.25f)
            {
                time += Time.deltaTime;

                // Stops stepping once within 0.5 units of chargePoint but still waits out the full
                // 1.25 s; at the default 5 units per second, the dash covers at most about 6.25
                // units.
                if (distanceToCharge >= 0.5f)
                {
                    transform.position = Vector3.MoveTowards(transform.position, chargePoint, speedCharge * Time.deltaTime);
                    distanceToCharge = Vector3.Distance(transform.position, chargePoint);
                }

                yield return null;
            }

            isCharge = false;

            isMove = true;
            animator.SetBool("Move", true);
        }

        isHissCharge = false;
    }
}
