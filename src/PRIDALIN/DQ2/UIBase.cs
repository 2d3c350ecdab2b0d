using System.Collections;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Base of every screen and popup: Open shows it with a request, Close takes it away.
    /// </summary>
    public class UIBase : MonoBehaviour
    {
        public UIPosition transInPos;
        public UIPosition transOutPos;

        public UIPanel panel
        {
            get { return GetComponent<UIPanel>(); }
        }

        public string subType
        {
            get { return GetType().Name; }
        }

        public float windowTransSpeed
        {
            get { return Game.Def.uiSettings.windowTransSpeed; }
        }

        /// <summary>
        /// Activates the screen, sets it up with the request and runs its transition in.
        /// </summary>
        public void Open(UIRequest request)
        {
            gameObject.SetActive(true);
            Init();
            SetContent(request);
            StartCoroutine(TransInCR());
        }

        /// <summary>
        /// Runs on Game, so the transition out survives the screen deactivating itself.
        /// </summary>
        public void Close()
        {
            Game.Run(CloseCR());
        }

        IEnumerator CloseCR()
        {
            yield return TransOutCR();
            Cleanup();
            gameObject.SetActive(false);
        }

        void Update()
        {
            Tick(Game.dt);
        }

        public virtual void Init() { }
        public virtual void Tick(float dt) { }
        public virtual void SetContent(UIRequest request) { }
        public virtual void SetAlternateSortOrder() { }
        public virtual void Cleanup() { }

        public virtual IEnumerator TransInCR()
        {
            yield break;
        }

        public virtual IEnumerator TransOutCR()
        {
            yield break;
        }
    }
}
