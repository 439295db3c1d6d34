// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass: there is no Android
// device, so no Java object exists (GetStatic gives null) and calls do nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return default(FieldType);
        }
    }
}
