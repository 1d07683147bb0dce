using UnityEngine;

public class Hit_Normal : AS_BulletHiter {
	
    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {

        
        // Add audios
        AddAudio(hit.point);

        // The sound plays at the hit point before the base handling runs.
        base.OnHit(hit, bullet);
    }
}
