/*
 * Provides a DeepClone extension that copies an object graph by writing it with
 * DataContractSerializer to a memory stream and reading it back.
 */
using System;
 using System.IO;
using System.Runtime.Serialization;
 

 
namespace MLCEditor
{
    /// <summary>
    /// 深拷贝
    /// </summary>
    public static class LadderCopy
    {
        /// <summary>
        /// deep copy using serialization
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T DeepClone<T>(this T source)
        {
 
            // 不是用 serialization 进行复制, 则引发异常: 不能序列化自身类
            if (!typeof(T).IsSerializable)
            {
                // The check uses the static type T and runs before the null test, so even a null
                // of a non-serializable type is rejected.
                throw new ArgumentException("The type must be serializable.", "source");
            }


            if (Object.ReferenceEquals(source, null))
            {
                return default(T);
            }

            // 将对象序列化, 再反序列化生成新的对象

            DataContractSerializer serializer = new DataContractSerializer(typeof(T), null, int.MaxValue, false, true, null);
            // The serializer is built with no item limit and with object references preserved, so
            // shared references and cycles inside the graph are rebuilt in the copy rather than
            // duplicated.
            Stream stream = new MemoryStream();
            using (stream)
            {
                serializer.WriteObject(stream, source);
                stream.Seek(0, SeekOrigin.Begin);
                T result = (T)serializer.ReadObject(stream);
                 
                return result;
            }

        }

    }


}
