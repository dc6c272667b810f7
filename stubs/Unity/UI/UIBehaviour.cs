// Stand-in for Unity's UI package (UnityEngine.EventSystems.UIBehaviour): the base of every UI
// component, with overridable life-cycle methods and IsActive().
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }

        /// <summary>True when the component is enabled and its object active in the hierarchy.</summary>
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}
