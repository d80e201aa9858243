/*
 * Controls a fired arrow: it makes sure the arrow has positive damage, gives it a ten-second
 * lifetime, and resolves what happens when it strikes something. Unity runs OnCollisionEnter as a
 * coroutine because it returns IEnumerator. That coroutine checks the contact points for an "npc"
 * target or "Walkable"/"terrain" ground. It then branches on the numeric arrowType code to apply
 * damage, poison, rooting, explosions or a heal for the player. The shared hit flag makes sure at
 * most one contact, across all collisions, applies an effect, and every resolved hit removes the
 * Rigidbody and destroys the arrow after a short delay.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class arrowMain : MonoBehaviour
{
    /// <summary>
    /// Damage passed to the enemy; any value of zero or below is replaced by 3 at Start and again
    /// on every Update.
    /// </summary>
    public float damageAmount;
    /// <summary>
    /// Effect code compared against whole numbers 0 to 7; an "npc" hit with any other code matches
    /// no branch and has no effect.
    /// </summary>
    public float arrowType;
    /// <summary>
    /// 0 until the first effective contact, then 1. Every branch requires 0, so later contacts and
    /// later collisions on the same arrow do nothing.
    /// </summary>
    public float hit;
    
    public virtual void  Start ()
    {
        // For example, a damageAmount of 0 or -2 becomes 3; a value of 0.5 is kept.
        if (!(damageAmount > 0))
        {
            damageAmount = 3;
        }
        // Lifetime timer, so an arrow that never hits anything is still removed after 10 seconds.
        StartCoroutine(kill());
    }
    
    public virtual void  Update ()
    {
        // Repeating the check each frame means a value set to zero or below after Start is
        // restored to 3 by the next frame.
        if (!(damageAmount > 0))
        {
            damageAmount = 3;
        }
    }
    
    /// <summary>
    /// Each collision starts its own run of this coroutine, so the hit field, not local state, is
    /// what stops a second collision from applying damage again.
    /// </summary>
    public virtual IEnumerator  OnCollisionEnter ( Collision collision  )
    {
        // Branches are tested in order for each contact, and the first one whose conditions hold
        // takes the contact.
        foreach (ContactPoint contact in collision.contacts)
        {
            // Type 0 against an npc: plain damage with no particle.
            if (contact.otherCollider.tag == "npc" && arrowType == 0 && hit == 0)
            {
                hit = 1;
                // Removing the Rigidbody takes the arrow out of physics simulation, so it stays
                // where it struck during the delay before it is destroyed.
                Destroy(GetComponent(typeof(Rigidbody)));
                // An npc-tagged collider without enemyMain still uses up the arrow, but no damage
                // is applied.
                if (contact.otherCollider.GetComponent(typeof(enemyMain)) != null)
                {
                    ((enemyMain)contact.otherCollider.GetComponent(typeof(enemyMain))).gethit(damageAmount);
                }
                // The arrow remains visible for 0.2 seconds before it is removed.
                yield return new WaitForSeconds(0.2f);
                Destroy(gameObject);
            }
            else
            {
                // Ground hit for type 0 stops the arrow without spawning a particle.
                if (contact.otherCollider.tag == "Walkable" || contact.otherCollider.tag == "terrain")
                {
                    if (arrowType == 0 && hit == 0)
                    {
                        hit = 1;
                        Destroy(GetComponent(typeof(Rigidbody)));
                        yield return new WaitForSeconds(0.2f);
                        Destroy(gameObject);
                        // Moves on to the next contact; because hit is now 1, no other branch can
                        // act on it.
                        continue;
                    }
                }
                // Type 2 gets the same particle-free ground handling as type 0, so the final
                // ground branch only serves the other types.
                if (contact.otherCollider.tag == "Walkable" || contact.otherCollider.tag == "terrain")
                {
                    if (arrowType == 2 && hit == 0)
                    {
                        hit = 1;
                        Destroy(GetComponent(typeof(Rigidbody)));
                        yield return new WaitForSeconds(0.2f);
                        Destroy(gameObject);
                        continue;
                    }
                }
                // Type 1 against an npc: plain damage plus a "break" particle attached to the
                // enemy.
                if (contact.otherCollider.tag == "npc" && arrowType == 1 && hit == 0)
                {
                    hit = 1;
                    Destroy(GetComponent(typeof(Rigidbody)));
                    // The particle is created at the world origin and is only placed correctly by
                    // the next two lines.
                    Transform newParticle = (Transform)Instantiate((Transform)Resources.Load("particles/" + "break", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
                    newParticle.transform.parent = contact.otherCollider.transform;
                    // After it is parented to the struck collider, a zero local position puts the
                    // particle at that collider's pivot, not at the contact point.
                    newParticle.transform.localPosition = Vector3.zero;
                    if (contact.otherCollider.GetComponent(typeof(enemyMain)) != null)
                    {
                        ((enemyMain)contact.otherCollider.GetComponent(typeof(enemyMain))).gethit(damageAmount);
                    }
                    yield return new WaitForSeconds(0.2f);
                    Destroy(gameObject);
                }
                else
                {
                    // Type 2 against an npc: a poison particle on the enemy, and damage applied
                    // through gethit2.
                    if (contact.otherCollider.tag == "npc" && arrowType == 2 && hit == 0)
                    {
                        hit = 1;
                        Destroy(GetComponent(typeof(Rigidbody)));
                        Transform newParticle = (Transform)Instantiate((Transform)Resources.Load("particles/" + "poisonAttack", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
                        newParticle.transform.parent = contact.otherCollider.transform;
                        newParticle.transform.localPosition = Vector3.zero;
                        if (contact.otherCollider.GetComponent(typeof(enemyMain)) != null)
                        {
                            // Poison damage goes through gethit2, run as a coroutine started on
                            // the enemy, so its later steps outlive this arrow.
                            ((enemyMain)contact.otherCollider.GetComponent(typeof(enemyMain))).StartCoroutine(((enemyMain)contact.otherCollider.GetComponent(typeof(enemyMain))).gethit2(damageAmount));
                        }
                        yield return new WaitForSeconds(0.2f);
                        Destroy(gameObject);
                    }
                    else
                    {
                        // Type 3 against an npc: normal damage, and cantWalk is set to 1 on the
                        // enemy.
                        if (contact.otherCollider.tag == "npc" && arrowType == 3 && hit == 0)
                        {
                            hit = 1;
                            Destroy(GetComponent(typeof(Rigidbody)));
                            if (contact.otherCollider.GetComponent(typeof(enemyMain)) != null)
                            {
                                ((enemyMain)contact.otherCollider.GetComponent(typeof(enemyMain))).gethit(damageAmount);
                                ((enemyMain)contact.otherCollider.GetComponent(typeof(enemyMain))).cantWalk = 1;
                            }
                            yield return new WaitForSeconds(0.2f);
                            Destroy(gameObject);
                        }
                        else
                        {
                            // Type 4 against an npc: damage is multiplied by five, so the default
                            // of 3 deals 15.
                            if (contact.otherCollider.tag == "npc" && arrowType == 4 && hit == 0)
                            {
                                hit = 1;
                                Destroy(GetComponent(typeof(Rigidbody)));
                                Transform newParticle = (Transform)Instantiate((Transform)Resources.Load("particles/" + "break", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
                                newParticle.transform.parent = contact.otherCollider.transform;
                                newParticle.transform.localPosition = Vector3.zero;
                                if (contact.otherCollider.GetComponent(typeof(enemyMain)) != null)
                                {
                                    ((enemyMain)contact.otherCollider.GetComponent(typeof(enemyMain))).gethit(damageAmount * 5);
                                }
                                yield return new WaitForSeconds(0.2f);
                                Destroy(gameObject);
                            }
                            else
                            {
                                // Type 5 against an npc behaves exactly like type 0.
                                if (contact.otherCollider.tag == "npc" && arrowType == 5 && hit == 0)
                                {
                                    hit = 1;
                                    Destroy(GetComponent(typeof(Rigidbody)));
                                    if (contact.otherCollider.GetComponent(typeof(enemyMain)) != null)
                                    {
                                        ((enemyMain)contact.otherCollider.GetComponent(typeof(enemyMain))).gethit(damageAmount);
                                    }
                                    yield return new WaitForSeconds(0.2f);
                                    Destroy(gameObject);
                                }
                                else
                                {
                                    // Type 6 against an npc: explosion and damage happen only when
                                    // enemyMain is present.
                                    if (contact.otherCollider.tag == "npc" && arrowType == 6 && hit == 0)
                                    {
                                        hit = 1;
                                        Destroy(GetComponent(typeof(Rigidbody)));
                                        if (contact.otherCollider.GetComponent(typeof(enemyMain)) != null)
                                        {
                                            Transform newParticle = (Transform)Instantiate((Transform)Resources.Load("particles/" + "explosion", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
                                            // The explosion is parented to the arrow, not the
                                            // enemy, so it is destroyed together with the arrow.
                                            newParticle.transform.parent = transform;
                                            newParticle.transform.localPosition = Vector3.zero;
                                            ((enemyMain)contact.otherCollider.GetComponent(typeof(enemyMain))).gethit(damageAmount);
                                        }
                                        // The longer 1 second wait lets the explosion play before
                                        // the arrow and its child particle are destroyed.
                                        yield return new WaitForSeconds(1.0F);
                                        Destroy(gameObject);
                                    }
                                    else
                                    {
                                        // Type 7 against an npc: explosion and damage, and half
                                        // the damage is given to the player as health.
                                        if (contact.otherCollider.tag == "npc" && arrowType == 7 && hit == 0)
                                        {
                                            hit = 1;
                                            // The player is found by the object name "Player" on
                                            // every type 7 hit, even when the target turns out to
                                            // have no enemyMain.
                                            playerMain player = (playerMain)GameObject.Find("Player").GetComponent(typeof(playerMain));
                                            Destroy(GetComponent(typeof(Rigidbody)));
                                            if (contact.otherCollider.GetComponent(typeof(enemyMain)) != null)
                                            {
                                                Transform newParticle = (Transform)Instantiate((Transform)Resources.Load("particles/" + "explosion2", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
                                                newParticle.transform.parent = transform;
                                                newParticle.transform.localPosition = Vector3.zero;
                                                ((enemyMain)contact.otherCollider.GetComponent(typeof(enemyMain))).gethit(damageAmount);
                                                // Heals by half the damage without rounding; with
                                                // damage 3 the player gains 1.5.
                                                player.statusHP = player.statusHP + damageAmount / 2;
                                                player.aParticle("healParticle");
                                                // The message shows the rounded amount, so 1.5 is
                                                // displayed as 2. The text coroutine runs on this
                                                // arrow, so it stops when the arrow is destroyed one
                                                // second later.
                                                StartCoroutine(player.displayStatusText("+ " + Mathf.Round(damageAmount / 2) + " health from " + ((enemyMain)contact.otherCollider.GetComponent(typeof(enemyMain))).enemyName));
                                            }
                                            yield return new WaitForSeconds(1.0F);
                                            Destroy(gameObject);
                                        }
                                        else
                                        {
                                            // Fallback ground hit for every type not handled above
                                            // (all except 0 and 2), which leaves a "break"
                                            // particle on the arrow.
                                            if (contact.otherCollider.tag == "Walkable" || contact.otherCollider.tag == "terrain")
                                            {
                                                if (hit == 0)
                                                {
                                                    hit = 1;
                                                    Destroy(GetComponent(typeof(Rigidbody)));
                                                    Transform newParticle = (Transform)Instantiate((Transform)Resources.Load("particles/" + "break", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
                                                    newParticle.transform.parent = transform;
                                                    newParticle.transform.localPosition = Vector3.zero;
                                                    yield return new WaitForSeconds(0.2f);
                                                    Destroy(gameObject);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Lifetime coroutine started in Start. If a collision has already destroyed the arrow, Unity
    /// stops this coroutine along with the object.
    /// </summary>
    public virtual IEnumerator  kill ()
    {
        yield return new WaitForSeconds(10);
        Destroy(gameObject);
    }
    
    public virtual void  Main ()
    {
    }
}
