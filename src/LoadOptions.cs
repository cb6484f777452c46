/*
 * At Start, reads stored options from a binary file under the persistent data path, if one exists.
 * It applies the music and sound-effect volumes from that file to the assigned group's mixer.
 * Deserialization goes through a binder that accepts only the options type, primitives and
 * strings, and raises an exception for any other type.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Audio;

public class LoadOptions : MonoBehaviour {
    public static bool IsStart=true;
    public AudioMixerGroup group;
	void Start () {
        Debug.Log("Starting options load data!");
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new OptionsBinder();
        if (File.Exists(Application.persistentDataPath
            + "/SuperweaponOptions.sav"))
        {
            Debug.Log("Found file for options load data!");
            FileStream file = File.Open(Application.persistentDataPath
                + "/SuperweaponOptions.sav", FileMode.Open);
            OptionsSaveData data = (OptionsSaveData)bf.Deserialize(file);
            Debug.Log("Music Volume"+data.MusicVol);
            // The values go straight to the exposed mixer parameters named Music and SoundEffects,
            // so those names must match the mixer.
            group.audioMixer.SetFloat("Music",data.MusicVol);
            group.audioMixer.SetFloat("SoundEffects", data.SfxVol);
            Debug.Log("Resolution width"+data.resolutionWidth);
            
            file.Close();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    //Only allow the options data and simple values to be read from the file
    sealed class OptionsBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            // The options type is matched by full type name alone, so the assembly name recorded
            // in the file is ignored for it.
            if (typeName == typeof(OptionsSaveData).FullName)
            {
                return typeof(OptionsSaveData);
            }
            System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
            if (type != null && (type.IsPrimitive || type == typeof(string)))
            {
                return type;
            }
            throw new SerializationException("Unexpected type in options file: " + typeName);
        }
    }

}
