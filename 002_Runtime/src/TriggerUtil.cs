/*
 * Forwards trigger enter and exit on this object's collider to inspector UnityEvents and to C#
 * events, after optional tag filtering. An empty tagFilters array lets every collider through;
 * otherwise the other collider must match at least one listed tag. With disableOnFirstEnter set,
 * the first enter that passes the filter deactivates the object and disables its collider.
 */
using System;
using System.Linq;
using GarnoDor.Attributes;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider))]
public class TriggerUtil : MonoBehaviour
{
    [SerializeField] private UnityEvent onTriggerEnterUnityEvent;
    [SerializeField] private UnityEvent onTriggerExitUnityEvent;
    
    public string[] tagFilters;

    public bool disableOnFirstEnter;
    public event Action<Collider> OnTriggerEnterEvent;

    public event Action<Collider> OnTriggerExitEvent;

    [SerializeField] [OwnComponent]
    private Collider _collider;

    public Collider triggerCollider => _collider;

    private void Awake()
    {
        // Falls back to GetComponent when the serialized reference is unset, and throws if no
        // collider is found.
        if (!_collider)
        {
            _collider = GetComponent<Collider>();
            if (!_collider)
            {
                throw new MissingComponentException("trigger target has no collider");
            }
        }
    }

    private bool FiltersContain(Collider otherCollider)
    {
        return tagFilters.Any(tag => otherCollider.CompareTag(tag));
    }

    private void OnTriggerEnter(Collider other)
    {
        if (tagFilters.Length > 0 && !FiltersContain(other)) return;

        // The UnityEvent runs before the C# event, so inspector listeners see each enter first.
        onTriggerEnterUnityEvent?.Invoke();

        OnTriggerEnterEvent?.Invoke(other);

        if (disableOnFirstEnter)
        {
            // Both listener calls above have already run when the object is deactivated here.
            gameObject.SetActive(false);
            _collider.enabled = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (tagFilters.Length > 0 && !FiltersContain(other)) return;

        onTriggerExitUnityEvent?.Invoke();

        OnTriggerExitEvent?.Invoke(other);
    }
}
