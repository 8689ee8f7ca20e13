/*
 * Dialogue node that switches a named character on or off in a location's stored data, deferring
 * all the work until EventAllComplate.onFinishEventChain fires. StartEvent and SkipEvent both only
 * subscribe that handler before moving on, so next nodes continue at once. When the handler runs,
 * it either disables the stored record and destroys the live object, or enables the record and
 * recreates the object through the factory at _createObjPosition.
 */
using Model;
using DG.Tweening;
using System.Collections.Generic;
using NodeInspector.DialogueNodes;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
    public class EventDisableCharacters : DialogueNode
    {
        [SerializeField]
        private string _nameCharacter;

        [SerializeField]
        private Vector3 _createObjPosition;

        /// <summary>
        /// Location id passed to LocationObjectStrategy.GetAllObjByIdLocation; the record is then
        /// matched where name_object equals _nameCharacter.
        /// </summary>
        [SerializeField]
        private int _numberLocation = 1;      // Location number

        [SerializeField]
        private bool _enableCharacters = true;

        [TextArea(3, 5)]
        public string Description;

        public override void Init()
        {
            base.Init();
        }

        public override void EventUpdate(GameObject actor, GameObject opponent) { }

        public override void StartEvent()
        {
            if (!CheckStartEvent())
                return;
            DoEvent();
            FinishEvent();
        }

        /// <summary>
        /// Each call adds another handler, so running this node twice applies the change twice when
        /// the chain finishes; the handler reads the fields when it runs, not when it is
        /// subscribed.
        /// </summary>
        private void DoEvent()
        {
            EventAllComplate.onFinishEventChain += () =>
            {
                //  Getting all data by location
                List<ModelLocationObject> dataObjFromListLocation = LocationObjectStrategy.GetAllObjByIdLocation(_numberLocation);
                ModelLocationObject model = dataObjFromListLocation.Find(x => x.name_object == _nameCharacter);

                // If need to remove objects
                if (!_enableCharacters)
                {
                    // Do everything in order!
                    model.enable_object_at_start_game = _enableCharacters; //  Set the attribute in the database
                    LocationObjectStrategy.UpdateObjInLocation(model); //  Update data base

                    GameObject newObj = ObjectsManager.GetGameObjectFormLocation(_nameCharacter);
                    // The live object may already be absent; the database change above is made
                    // either way.
                    if (newObj != null)
                    {
                        //  Remove from list
                        ObjectsManager.RemoveGameObjectFromCommonList(_nameCharacter);
                        //  Destroy gameobject
                        GameObject.Destroy(newObj);
                    }
                }
                else   // If you need to create objects
                {
                    // Do everything in order!
                    model.enable_object_at_start_game = _enableCharacters; //  Set the attribute in the database
                    LocationObjectStrategy.UpdateObjInLocation(model); //  Update data base

                    // These coordinates are written after UpdateObjInLocation has been called and
                    // before the factory call, which receives this same model.
                    model.pos_x = _createObjPosition.x;
                    model.pos_y = _createObjPosition.y;
                    model.pos_z = _createObjPosition.z;

                    //  Create object
                    ObjectsManager.FactoryCreateObject(new CommonObjFactoryOnLocation(), model);                    
                }

            };
        }

        public override bool FinishEvent()
        {
            foreach (var node in NextEvent)
            {
                if (node != null)
                {
                    node.Complate(this);
                    node.StartEvent();
                }
            }
            return false;
        }

        /// <summary>
        /// base.SkipEvent runs before the gate; a passing gate subscribes the same deferred handler
        /// as StartEvent before the next nodes are skipped.
        /// </summary>
        public override void SkipEvent()
        {
            base.SkipEvent();
            if (!CheckStartEvent())
                return;

            DoEvent();

            foreach (var node in NextEvent)
            {
                if (node != null)
                {
                    node.Complate(this);
                    node.SkipEvent();
                }
            }
        }
    }
}
