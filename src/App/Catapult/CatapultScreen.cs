/*
 * Builds and rebuilds the 3D catapult scene for a choice question, and tracks shot progress in the
 * static currentGameState. ApplyModel stores the display type name and model, builds the scene,
 * then publishes the tuple for the onboarding check. Each rebuild clears Instantiables, creates
 * fresh targets, binds each CatapultInstances entry to a target child, and instantiates the
 * display prefab chosen by name. It then wires the camera, foliage, answer behaviour and a new
 * player, and ends in Ready. Shoot sets Pending and starts a timer, a target hit moves Ready or
 * Pending to Done, and the timer rebuilds unless a hit finished every answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fenremex.App;
using Fenremex.App.Bridges;
using Fenremex.App.QuestionType_Choice;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.App.Catapult
{
    /// <summary>
    /// One display option: the prefab to create, the transform it is placed under, and whether its
    /// local scale is reset to one afterwards.
    /// </summary>
    [Serializable]
    public class CatapultDisplayBinder
    {
        public GameObject Prefab;
        public Transform Target;
        public bool isScaleOnInstantiation;
    }

    public class CatapultScreen : MonoBehaviourV2
    {
        public GameObject Instantiables;
        public GameObject PlayerPrefab;
        public GameObject PrefabCatapultTargets;

        /// <summary>
        /// SetEnvParams indexes this with 0, 1 or 2. SetCatapultInstancesTargets needs the targets
        /// prefab to have at least as many children as there are entries.
        /// </summary>
        public CatapultDisplayBinder[] CatapultInstances;

        /// <summary>
        /// ApplyModel overwrites this from the tuple's display type name; any name other than
        /// boards or panels selects index 0.
        /// </summary>
        public string CatapultDisplayType = "catapult_cans";

        public CatapultFoliageBillboardController foliageBillboardController;
        public CatapultAnswerController answerBehaviour;

        ICatapultDisplayType currentDisplayType;
        Camera currentCamera;
        CatapultPlayer player;
        GameObject catapultTargets;

        /// <summary>
        /// Static, so the value is shared by every CatapultScreen and survives scene rebuilds.
        /// </summary>
        public static CatapultGameState currentGameState;

        ChoiceQuestionModel model;


        protected override void AfterAwake()
        {
        }

        /// <summary>
        /// A shot sets Pending. If no target is hit within 2.5 seconds, or the hit leaves answers
        /// to pick, the whole scene is rebuilt for another shot.
        /// </summary>
        public void Shoot()
        {
            currentGameState = CatapultGameState.Pending;
            StartCoroutine(RetryTimer());
        }

        IEnumerator RetryTimer()
        {
            // The two waits add up to 2.5 s. The state is checked once at the end, so a hit at any
            // moment before then counts.
            yield return new WaitForSeconds(1.5f);

            yield return new WaitForSeconds(1f);
            // If the state is Ready at this point, for example after a rebuild by another timer,
            // nothing happens. Done with every answer picked also leaves the scene as it is.
            if (currentGameState == CatapultGameState.Pending || (currentGameState == CatapultGameState.Done && !model.DoesAllAnswered))
            {
                InitUiFromModel();
            }


        }

        public void ApplyModel(CatapultQuestionTuple tuple)
        {

            CatapultDisplayType = tuple.displayType.Name;
            model = tuple.model;

            InitUiFromModel();
            // This is published after the scene is built; CatapultOnBoarding.ApplyModel subscribes
            // to it.
            bus.Publish("cmd://catapult/onboarding/check", tuple);
        }

        private void ClearInstantiables()
        {
            int childs = Instantiables.transform.childCount;
            // DestroyImmediate removes each child at once, so walking from the last index down
            // keeps the remaining indices valid.
            for (int i = childs - 1; i >= 0; i--)
            {
                GameObject.DestroyImmediate(Instantiables.transform.GetChild(i).gameObject);
            }
        }

        private void InstantiateInstatiables()
        {
            catapultTargets = Instantiate(PrefabCatapultTargets, Vector3.zero, Quaternion.identity) as GameObject;
            // worldPositionStays false keeps the prefab's own local placement under Instantiables.
            catapultTargets.transform.SetParent(Instantiables.transform, false);
        }

        private void SetCatapultInstancesTargets()
        {
            for (int i = 0; i < CatapultInstances.Length; i++)
            {
                // Entry i gets child i of the new targets. This rebinding is needed on every
                // rebuild because ClearInstantiables destroyed the previous targets.
                CatapultInstances[i].Target = catapultTargets.transform.GetChild(i);
            }
        }

        private void SetEnvObjects()
        {
            ClearInstantiables();
            InstantiateInstatiables();
            SetCatapultInstancesTargets();
        }

        bool shouldShowOnBoarding = false;

        void InitUiFromModel()
        {
            // While in Setup, OnTargetHit ignores hits.
            currentGameState = CatapultGameState.Setup;

            SetEnvObjects();

            // SetEnvParams also sets currentCamera from the display object's first child, but the
            // GetCamera result assigned next replaces it.
            SetEnvParams(CatapultDisplayType);

            // Get Camera
            currentCamera = currentDisplayType.GetCamera();

            // Set Foliage Look At to Camera
            foliageBillboardController.SetLookAt(currentCamera.transform);

            // Apply Model to the display
            currentDisplayType.ApplyModel(model);

            // Apply Behaviour to display
            answerBehaviour.SetDisplayTypeBehaviour(currentDisplayType);

            // Instance the player
            player = Instantiate(PlayerPrefab).GetComponent<CatapultPlayer>();
            // Apply the display to the player
            player.Initialize(Instantiables.transform, currentCamera.GetComponent<CatapultWorldCamera>(), this);

            // Ready is set only after all wiring, so only hits from here on change the state.
            currentGameState = CatapultGameState.Ready;
        }

        private void SetEnvParams(string displayType)
        {
            int index;
            // Mapping: catapult_boards goes to 1, catapult_panels to 2, and everything else,
            // including catapult_cans, goes to 0.
            switch (displayType)
            {
                case "catapult_boards":
                    index = 1;
                    break;
                case "catapult_panels":
                    index = 2;
                    break;
                default:
                    index = 0;
                    break;
            }
            GameObject newDisplayObject = CreateNewDisplayObject(index);
            currentDisplayType = newDisplayObject.GetComponent<ICatapultDisplayType>();
            // This assumes the display's first child carries a Camera.
            currentCamera = newDisplayObject.transform.GetChild(0).GetComponent<Camera>();
        }

        private GameObject CreateNewDisplayObject(int index)
        {
            // The object is created at the target's world position and rotation, then parented;
            // SetParent keeps that world pose.
            var newObject = Instantiate(CatapultInstances[index].Prefab, CatapultInstances[index].Target.position, CatapultInstances[index].Target.rotation) as GameObject;
            newObject.transform.SetParent(CatapultInstances[index].Target);

            // The first child of this screen's object is handed to every projectile shooter in the
            // new display as its world.
            Transform worldObj = gameObject.transform.GetChild(0);
            newObject
            .GetComponentsInChildren<CatapultProjectileShooter>()
                        .ToList<CatapultProjectileShooter>()
            .ForEach((CatapultProjectileShooter p) =>
            {
                p.world = worldObj;
            });

            if (CatapultInstances[index].isScaleOnInstantiation)
            {
                // Because SetParent keeps the world scale, the local scale can come out other than
                // one; this reset makes the object take on the target's scale instead.
                newObject.transform.localScale = Vector3.one;
            }

            return newObject;
        }


        [Subscribe("model://catapult/target-hit")]
        public void OnTargetHit(CatapultTarget answerTarget)
        {
            // The camera is passed on every hit, including hits that leave the state unchanged.
            answerTarget.SetCamera(currentCamera);

            // Only the first hit of a shot changes state; Done stops the retry timer from
            // rebuilding the scene once every answer is picked.
            if (currentGameState == CatapultGameState.Ready || currentGameState == CatapultGameState.Pending)
            {
                currentGameState = CatapultGameState.Done;
            }

        }

        protected override void OnDisable()
        {
            // The spawned scene content is destroyed whenever the screen is disabled.
            ClearInstantiables();
            base.OnDisable();
        }
    }
}
