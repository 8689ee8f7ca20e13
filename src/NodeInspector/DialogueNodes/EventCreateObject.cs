/*
 * A dialogue node that spawns a prefab at a configured position and rotation under the location
 * manager, names it, and registers it with ObjectsManager. Init resolves the prefab by enum name,
 * so it must run before StartEvent unless Prefab was assigned directly. StartEvent runs a
 * coroutine that waits out the delay and any pause, creates the object, starts the following nodes
 * and then plays an optional sound. SkipEvent creates the object at once, with no waiting and no
 * sound, and skips the following nodes instead.
 */
namespace NodeInspector.DialogueNodes
{
    using System;
    using System.Collections;
    using Model;
    using AudioSystem;

    using AI;
    using UnityEngine;
    using NodeInspector.DialogueNodes;

    public class EventCreateObject : DialogueNode
    {
        private GameObject _prefab;

        /// <summary>
        /// Its ToString value is the key passed to ObjectsManager.GetCharacters in Init; the value
        /// "none" skips the lookup and leaves Prefab as it was.
        /// </summary>
        public eNameObjectForLoadRuntime NameObjectForLoadRuntime;

        /// <summary>
        /// Becomes the created GameObject's name and is the key used for the existence checks and
        /// for registration in ObjectsManager.
        /// </summary>
        public string ObjectName;
        public eTypeCharacter TypeObject;

        public AudioSystem.eSoundsWorld m_WorldSound = AudioSystem.eSoundsWorld.TA_W_Trito_Magic;

        public bool m_PlaySound;

        /// <summary>
        /// Seconds waited after FinishEvent before the sound plays; it is used only when
        /// m_PlaySound is true.
        /// </summary>
        public float m_SoundDelay = 0;

        // Position
        public float Pos_x;

        public float Pos_y;

        public float Pos_z;

        //Rotation
        public float Rotation_x;

        public float Rotation_y;

        public float Rotation_z;

        /// <summary>
        /// When true, creation is also handed to ObjectsManager.FactoryCreateObject once the whole
        /// event chain finishes.
        /// </summary>
        public bool AddObjInDB;    //  - whether to add to the database

        [TextArea(3, 5)]
        public string Description;

        public GameObject Prefab
        {
            get { return _prefab; }
            set { _prefab = value; }
        }

        public override void Init()
        {
            base.Init();
            try
            {
                // The check compares the enum's name as a string, and any exception from the
                // lookup is logged with the lower-cased name instead of being thrown.
                if (NameObjectForLoadRuntime.ToString() != "none")
                {
                    _prefab = ObjectsManager.GetCharacters(NameObjectForLoadRuntime.ToString());

                    if (_prefab == null)
                    {
                        Debug.LogError("_prefab " + _prefab.name);
                    }
                }
            }
            catch (Exception)
            {
                Debug.LogError("no object ---- " + NameObjectForLoadRuntime.ToString().ToLower());
            }
        }

        public override void EventUpdate(GameObject actor, GameObject opponent)
        {}

        public override void StartEvent()
        {
            if (!CheckStartEvent())
                return;

            base.StartEvent();

            // With no prefab the node stops here, so the coroutine never runs and FinishEvent does
            // not start the following nodes.
            if (Prefab == null)            
                return;
            
            monoBehaviour.StartCoroutine(DoEvent());
        }

        private IEnumerator DoEvent()
        {
            if (m_Delay > 0)
                yield return new WaitForSeconds(m_Delay);

            // NeedPausedEvent is checked again each frame, so a pause holds creation for as long
            // as it lasts.
            yield return new WaitWhile(() => NeedPausedEvent());

            // An object is spawned when the name is absent from the location or its list entry is
            // null; otherwise nothing is created but the chain still continues.
            if (!ObjectsManager.ContainsObjectFromLocation(ObjectName) || ObjectsManager.ContainsObjectFromListAndEqualNull(ObjectName))
            {
                var newObject = Instantiate(Prefab, new Vector3(Pos_x, Pos_y, Pos_z), Quaternion.Euler(Rotation_x, Rotation_y, Rotation_z));
                newObject.transform.SetParent(GameManager.Instance.LocatioinManager.gameObject.transform);
                newObject.name = ObjectName;

                // Attached through ViewCommonObject, it records the object as created dynamically
                // during play in the active location.
                var info = new ModelLocationObject();

                info.name_object = this.name;
                info.type_create_object = (eTypeCreateObject.dynamicCreateObjectAtPlayGame).ToString();
                info.name_object = ObjectName;
                info.location_id = ObjectsManager.GetActiveLocationId;
                info.object_upgrade_id = 1;
                info.enable_object_at_start_game = true;
                info.type_object = TypeObject.ToString();

                var viewObjectLoad = newObject.AddComponent<ViewCommonObject>();
                viewObjectLoad.ModelLocationObject = info;

                // Add object in database
                if (AddObjInDB)
                {
                    ObjectsManager.AddGameObjectInСommonList(newObject, ObjectName);
                    // The lambda captures newObject and is added every time this branch runs; the
                    // factory call waits until onFinishEventChain fires.
                    EventAllComplate.onFinishEventChain += () =>
                    {
                        ObjectsManager.FactoryCreateObject(new CommonObjFactoryOnLocation(newObject), newObject.name, Prefab.name, AddObjInDB);
                    };
                }
                else  // If the object needs to be instantiated from the outside, then the object created in NodeInspector will already exist in the scene. We correct the reference.
                {
                    // A missing entry is added, while an existing null entry is overwritten in
                    // place so the key points to the new instance.
                    if (!ObjectsManager.ContainsObjectFromListAndEqualNull(ObjectName))
                    {
                        ObjectsManager.AddGameObjectInСommonList(newObject, ObjectName);
                    }
                    else
                    {
                        ObjectsManager.m_commonListGameObject[ObjectName] = newObject;
                    }
                }
            }
            // The following nodes start before the sound delay, so the chain does not wait for the
            // sound.
            FinishEvent();
            if (m_PlaySound)
            {
                yield return new WaitForSeconds(m_SoundDelay);
                AudioPlayer.PlaySound(m_WorldSound);
            }

            yield return null;
        }

        public override bool FinishEvent()
        {
            // Null entries are ignored; each remaining node gets Complate(this) before its
            // StartEvent.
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

        public override void SkipEvent()
        {
            // base.SkipEvent runs before the start check, so it still runs when the check fails.
            base.SkipEvent();

            if (!CheckStartEvent())
                return;

            // Scripted object creation; without a prefab only the following nodes are skipped
            if (Prefab != null && (!ObjectsManager.ContainsObjectFromLocation(ObjectName) || ObjectsManager.ContainsObjectFromListAndEqualNull(ObjectName)))
            {
                GameObject newObject = null;
                // Fish-tagged prefabs ignore the Pos fields, spawn at fixed coordinates and have
                // their CommonFishAI enabled.
                if (Prefab.tag == eTagsObjectsInScene.Fish.ToString())
                {
                    newObject = Instantiate(Prefab, new Vector3(-0.095f, -2.222f, 4.884f), Quaternion.Euler(Rotation_x, Rotation_y, Rotation_z));
                    newObject.GetComponent<CommonFishAI>().enabled = true;
                }
                else
                {
                    newObject = Instantiate(Prefab, new Vector3(Pos_x, Pos_y, Pos_z), Quaternion.Euler(Rotation_x, Rotation_y, Rotation_z));
                }
                newObject.transform.SetParent(GameManager.Instance.LocatioinManager.gameObject.transform);
                newObject.name = ObjectName;

                // Add object in database
                if (AddObjInDB)
                {
                    ObjectsManager.AddGameObjectInСommonList(newObject, ObjectName);
                    EventAllComplate.onFinishEventChain += () =>
                    {
                        ObjectsManager.FactoryCreateObject(new CommonObjFactoryOnLocation(newObject), newObject.name, Prefab.name, AddObjInDB);
                    };
                }
                else                
                    ObjectsManager.AddGameObjectInСommonList(newObject, ObjectName);
            }

            // Skipping passes to every non-null following node, whether or not an object was
            // created.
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
