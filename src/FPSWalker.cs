/*
 * Moves a CharacterController from the movement axes and the jump button, with gravity applied
 * every physics step. On Fire1 it launches the next object tagged Softbody forward from the
 * walker. The grounded flag set at the end of one FixedUpdate decides whether input steers on the
 * next one.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker : MonoBehaviour
{
   public float speed;
   public float jumpSpeed;
   public float gravity;
   private Vector3 moveDirection;
   private bool grounded;
   private int last;
   
   public FPSWalker(){
      speed = 6f;
      jumpSpeed = 8f;
      gravity = 20f;
      moveDirection = Vector3.zero;
   }

   public virtual void FixedUpdate(){
      // Input steers only while grounded, so in the air the previous horizontal velocity carries
      // over.
      if (grounded){
         moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
         moveDirection = transform.TransformDirection(moveDirection);
         moveDirection *= speed;
         if (Input.GetButton("Jump")){
            moveDirection.y = jumpSpeed;
         }
      }
      // Gravity is applied even on the ground, so Move keeps pressing down and keeps reporting
      // CollidedBelow.
      moveDirection.y = moveDirection.y - gravity * Time.deltaTime;
      CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
      CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
      grounded = !((flags & CollisionFlags.CollidedBelow) == 0);
   }
   
   public virtual void Update(){
      if (Input.GetButtonDown("Fire1")){
         GameObject[] Softbodies = GameObject.FindGameObjectsWithTag("Softbody");
         // Cycles through the tagged objects in turn, and goes back to the first when the index
         // passes the current count.
         if (last >= Softbodies.Length){
            last = 0;
         }
         GameObject Softbody = Softbodies[last];
         last++;
         Vector3 t1 = transform.TransformPoint(0f, 0f, 1f);
         Vector3 t2 = transform.TransformPoint(0f, 0f, 0f);
         // view is the walker's local forward axis in world space, and the object is placed 0.3 of
         // it ahead.
         Vector3 view = t1 - t2;
         Softbody.transform.position = t2 + view * .3f;
         // Velocity is zeroed first so that the launch speed does not depend on the object's
         // earlier motion.
         Softbody.rigidbody.velocity = new Vector3(0f, 0f, 0f);
         Softbody.rigidbody.AddForce(view * 200f);
      }
   }
}
