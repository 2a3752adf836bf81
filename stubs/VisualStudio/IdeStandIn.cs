// A stand-in for Visual Studio's automation objects: DTE2 and every object that it hands out.
// Each call that reaches one is printed, member and arguments, and kept in a list; nothing else
// is done: an interface is answered with another stand-in, any other value with its default.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VisualStudio
{
    public class IdeStandIn : RealProxy, IRemotingTypeInfo
    {
        readonly String m_Name;
        public readonly List<String> Calls;

        public IdeStandIn() : this(typeof(EnvDTE80.DTE2), "DTE2", new List<String>())
        {
        }

        public IdeStandIn(Type InterfaceType, String Name, List<String> Calls) : base(InterfaceType)
        {
            m_Name = Name;
            this.Calls = Calls;
        }

        public override IMessage Invoke(IMessage Message)
        {
            IMethodCallMessage Call = (IMethodCallMessage)Message;
            MethodInfo Method = (MethodInfo)Call.MethodBase;
            String Member = Method.Name.StartsWith("get_") ? Method.Name.Substring(4) : Method.Name;
            if (Call.ArgCount > 0 || Member == Method.Name)
            {
                String[] Args = new String[Call.ArgCount];
                for (int i = 0; i < Args.Length; ++i)
                    Args[i] = RemotingServices.IsTransparentProxy(Call.Args[i])
                        ? ((IdeStandIn)RemotingServices.GetRealProxy(Call.Args[i])).m_Name : Convert.ToString(Call.Args[i]);
                String Line = m_Name + "." + Member + "(" + String.Join(", ", Args) + ")";
                Console.WriteLine(Line);
                Calls.Add(Line);
            }
            object Result = null;
            if (Method.ReturnType.IsInterface)
                Result = new IdeStandIn(Method.ReturnType, Method.ReturnType.Name, Calls).GetTransparentProxy();
            else if (Method.ReturnType == typeof(object))
                Result = new IdeStandIn(typeof(MarshalByRefObject), Member, Calls).GetTransparentProxy();
            else if (Method.ReturnType.IsValueType && Method.ReturnType != typeof(void))
                Result = Activator.CreateInstance(Method.ReturnType);
            return new ReturnMessage(Result, Call.Args, Call.ArgCount, Call.LogicalCallContext, Call);
        }

        public String TypeName { get; set; }

        // Every cast succeeds, as the IDE's COM objects answer for each interface they are asked for
        public bool CanCastTo(Type FromType, object O)
        {
            return true;
        }
    }
}
