using UnityEngine;
using UnityEngine.SceneManagement;


    public class LoadSceneScript : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Single mode unloads the open scenes and replaces them with this one.
        /// </summary>
        public void LoadSceneSingle(string sceneName)
        {
            //overwrite the scene
            SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
        }

        /// <summary>
        /// Additive mode keeps the open scenes loaded and adds this one beside them.
        /// </summary>
        public void LoadSceneAdditive(string sceneName)
        {
            //add to the end of the scene
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        }
    }
