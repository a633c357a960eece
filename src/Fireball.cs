/*
 * Makes a fireball explode. The blast pushes every "Enemy"-tagged body within a radius of 100
 * units and spawns networked explosion particles that delete themselves after 1.1 seconds. It then
 * destroys the fireball and spawns a networked burn area set to damage 2 and timer 2.
 * explodeFireball does all of this in one call.
 */
using System.IO;
using Photon.Pun;
using UnityEngine;

public class Fireball : MonoBehaviour
{
    public AvatarAbilities avatarAbilities;
    
    private void Start()
    {
       
    }

    public void explodeFireball()
    {
        float radius = 100f;
        
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.localPosition, radius);
        foreach (var hitCollider in hitColliders)
        {
            if (hitCollider.gameObject.tag == "Enemy") {
                print(hitCollider.gameObject.transform.name);
                // The push has a force of 100 and a falloff radius of 5 around the fireball, and
                // it applies only to colliders tagged "Enemy".
                hitCollider.GetComponent<Rigidbody2D>().AddExplosionForce(100.0f, transform.localPosition, 5f);    }
            
        }

        var explosion = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "Particles", "FireExplosion"),
                gameObject.transform.position, gameObject.transform.rotation, 0);
            
        explosion.GetComponent<DeleteExplosion>().DeleteAfterSeconds(1.1f);
        
        PhotonNetwork.Destroy(gameObject);
        var burnArea = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "Abilities", "FireballBurnArea"),
            gameObject.transform.position, gameObject.transform.rotation, 0);
            //the burn area script
            burnArea.GetComponent<BurnArea>().damage = 2;
        burnArea.GetComponent<BurnArea>().timer = 2;
    }

    
    

    private int explosionDamage = 1;
    private int dotDamage = 1;
    private int radius = 1;
    private int burnTime = 1;
}
