/*
 * Moves this object toward the nearest Spaceship-tagged object at Speed per second, searches again
 * when the target is gone or retagged, and destroys itself when none remain.
 */
using UnityEngine;

public class TargetedMovement : MonoBehaviour
{
    public float Speed = 10f;
    private Transform _targetTransform;

    void Start()
    {
        GameObject targetedGameObject = FindTarget();
        if (targetedGameObject != null)
        {
            _targetTransform = targetedGameObject.transform;
        }
    }

    private GameObject FindTarget()
    {
        GameObject[] objects = GameObject.FindGameObjectsWithTag("Spaceship");
        float minDistance = Mathf.Infinity;
        int closestIndex = 0;

        for (int i = 0; i < objects.Length; i++)
        {
            float distance = Vector3.Distance(this.transform.position, objects[i].transform.position);
            if (minDistance > distance)
            {
                minDistance = distance;
                closestIndex = i;
            }
        }

        // closestIndex starts at 0, so an empty result must return null rather than index into it.
        return objects.Length > 0 ? objects[closestIndex] : null;
    }

    void Update()
    {
        // The tag check treats a retagged target as lost, sending control to the search below.
        if (_targetTransform != null && _targetTransform.tag == "Spaceship")
        {
            Vector2 direction = (_targetTransform.position - transform.position).normalized;
            // Facing the target and then moving along up keeps heading and travel in the same
            // direction.
            transform.up = direction;
            transform.position += transform.up * Speed * Time.deltaTime;
        }
        else
        {
            var newTarget = FindTarget();
            if (newTarget != null)
            {
                _targetTransform = newTarget.transform;
            }
            else
            {
                Destroy(gameObject);
            }

        }
    }
}
