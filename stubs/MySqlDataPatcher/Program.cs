// Stand-in adapter (outside code's adapter, a build step): patches MySql.Data 6.9.x, the ADO.NET driver under
// MySql.Data.Entity 6.9.5 (Entity Framework 6's MySQL provider), so that it talks to MariaDB >= 10.6:
//  1. "SHOW COLLATION" -> "SHOW COLLATION WHERE Id IS NOT NULL" (MariaDB >= 10.10 lists uca1400_* collations with a NULL Id);
//  2. "utf8mb3" added to the charset map as an alias of "utf8" (MariaDB >= 10.6 names utf8 so).
// The input is always the untouched NuGet copy. usage: MySqlDataPatcher <in MySql.Data.dll> <out MySql.Data.dll>
using System;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

class MySqlDataPatcher
{
    static int Main(string[] a)
    {
        var asm = AssemblyDefinition.ReadAssembly(a[0], new ReaderParameters { InMemory = true });
        var m = asm.MainModule;
        var load = m.GetType("MySql.Data.MySqlClient.Driver").Methods.Single(x => x.Name == "LoadCharacterSets");
        load.Body.Instructions.Single(i => i.OpCode == OpCodes.Ldstr && (string)i.Operand == "SHOW COLLATION")
            .Operand = "SHOW COLLATION WHERE Id IS NOT NULL";
        var csm = m.GetType("MySql.Data.MySqlClient.CharSetMap");
        var lcm = csm.Methods.Single(x => x.Name == "LoadCharsetMap");
        var mapping = csm.Fields.Single(f => f.Name == "mapping");
        var dictType = (GenericInstanceType)mapping.FieldType;
        Func<string, MethodReference> member = name =>
        {
            var def = dictType.Resolve().Methods.Single(x => x.Name == name);
            var r = new MethodReference(def.Name, def.ReturnType, dictType) { HasThis = def.HasThis, ExplicitThis = def.ExplicitThis, CallingConvention = def.CallingConvention };
            foreach (var p in def.Parameters) r.Parameters.Add(new ParameterDefinition(p.ParameterType));
            return m.ImportReference(r);
        };
        var ret = lcm.Body.Instructions.Last(i => i.OpCode == OpCodes.Ret);
        var il = lcm.Body.GetILProcessor();
        il.InsertBefore(ret, il.Create(OpCodes.Ldsfld, mapping));
        il.InsertBefore(ret, il.Create(OpCodes.Ldstr, "utf8mb3"));
        il.InsertBefore(ret, il.Create(OpCodes.Ldsfld, mapping));
        il.InsertBefore(ret, il.Create(OpCodes.Ldstr, "utf8"));
        il.InsertBefore(ret, il.Create(OpCodes.Callvirt, member("get_Item")));
        il.InsertBefore(ret, il.Create(OpCodes.Callvirt, member("set_Item")));
        asm.Write(a[1]);
        Console.WriteLine("patched " + asm.FullName + " -> " + a[1]);
        return 0;
    }
}
