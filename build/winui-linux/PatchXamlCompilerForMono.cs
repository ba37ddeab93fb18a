// Rewrites WinUI's XamlCompiler.exe (net472) so that it runs under Mono on Linux:
//  * kernel32.dll P/Invokes (file mapping used by the metadata reader) -> libxamlshim.so
//  * RuntimeEnvironment.GetRuntimeInterfaceAsObject (IMetaDataDispenserEx; throws on Mono) -> libxamlshim.so!CLRCreateInstance
//    (which forwards to CoreCLR's native MetaDataGetDispenser)
//  * Marshal.GetUniqueObjectForIUnknown -> GetObjectForIUnknown, PtrToStringAuto -> PtrToStringUni (Mono gaps/semantics)
//  * CustomAttributeData.AttributeType (non-virtual on Mono) -> Constructor.DeclaringType
//  * Thread.VolatileRead/VolatileWrite -> plain helpers (Mono 6.8 JIT assertion)
//  * COM interfaces declared without [ComImport] get the Import flag (Mono only casts RCWs to ComImport interfaces)
//  * Type ==/!= -> helpers that fall back to Equals, as .NET Framework does (Mono compares references only,
//    so metadata-only types such as Nullable`1 never matched and From="0" on a DoubleAnimation gave WMC0055)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

public class PatchXamlCompilerForMono : Task
{
    [Required] public string Source { get; set; }
    [Required] public string Destination { get; set; }
    [Required] public string ShimPath { get; set; }
    [Required] public string CecilPath { get; set; }
    [Required] public string OutputDir { get; set; }

    public override bool Execute()
    {
        // CoreCLR of the running MSBuild provides the native metadata engine (MetaDataGetDispenser)
        var coreClr = Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), "libcoreclr.so");
        if (!File.Exists(coreClr)) { Log.LogError("libcoreclr.so not found at " + coreClr); return false; }
        File.WriteAllText(Path.Combine(OutputDir, "xamlc.sh"),
            "#!/bin/sh\nexport XAMLSHIM_CORECLR='" + coreClr + "'\nexec mono '" + Destination + "' \"$@\"\n");
        // mt.exe stand-in: the merged manifest is only embedded by csc, so the WinAppSDK manifest is used as is
        File.WriteAllText(Path.Combine(OutputDir, "mt.sh"),
            "#!/bin/sh\nin=; out=\nfor a in \"$@\"; do case \"$a\" in -out:*) out=\"${a#-out:}\";; -*) ;; *) [ -z \"$in\" ] && in=\"$a\";; esac; done\ncp \"$in\" \"$out\"\n");
        var cecil = Assembly.LoadFrom(CecilPath);
        ResolveEventHandler h = (s, e) => new AssemblyName(e.Name).Name == "Mono.Cecil" ? cecil : null;
        AppDomain.CurrentDomain.AssemblyResolve += h;
        try { Log.LogMessage(MessageImportance.Normal, Patch()); }
        finally { AppDomain.CurrentDomain.AssemblyResolve -= h; }
        return !Log.HasLoggedErrors;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string Patch()
    {
        return CecilPatcher.Run(Source, Destination, ShimPath);
    }
}

internal static class CecilPatcher
{
    public static string Run(string src, string dst, string shim)
    {
        using var asm = Mono.Cecil.AssemblyDefinition.ReadAssembly(src, new Mono.Cecil.ReaderParameters { ReadSymbols = false });
        var mod = asm.MainModule;
        var corlib = mod.TypeSystem.CoreLibrary;
        int n = 0;
        foreach (var mr in mod.ModuleReferences)
            if (mr.Name.StartsWith("kernel32", StringComparison.OrdinalIgnoreCase)) mr.Name = shim;

        Mono.Cecil.TypeReference T(string ns, string name, bool vt = false) => new Mono.Cecil.TypeReference(ns, name, mod, corlib, vt);
        Mono.Cecil.MethodReference M(Mono.Cecil.TypeReference decl, string name, Mono.Cecil.TypeReference ret, bool hasThis, params Mono.Cecil.TypeReference[] ps)
        {
            var r = new Mono.Cecil.MethodReference(name, ret, decl) { HasThis = hasThis };
            foreach (var p in ps) r.Parameters.Add(new Mono.Cecil.ParameterDefinition(p));
            return r;
        }
        var ts = mod.TypeSystem;
        var guidT = T("System", "Guid", true);
        var marshalT = T("System.Runtime.InteropServices", "Marshal");
        var typeT = T("System", "Type");
        var MA = Mono.Cecil.MethodAttributes.Public | Mono.Cecil.MethodAttributes.Static | Mono.Cecil.MethodAttributes.HideBySig;

        // 1. IMetaDataDispenserEx via libxamlshim.so!CLRCreateInstance
        var disp = mod.GetType("System.Reflection.Adds.MetadataDispenser");
        var shimRef = new Mono.Cecil.ModuleReference(shim);
        mod.ModuleReferences.Add(shimRef);
        var pinv = new Mono.Cecil.MethodDefinition("XamlShim_CLRCreateInstance", Mono.Cecil.MethodAttributes.Private | Mono.Cecil.MethodAttributes.Static | Mono.Cecil.MethodAttributes.PInvokeImpl | Mono.Cecil.MethodAttributes.HideBySig, ts.Int32);
        pinv.Parameters.Add(new Mono.Cecil.ParameterDefinition(new Mono.Cecil.ByReferenceType(guidT)));
        pinv.Parameters.Add(new Mono.Cecil.ParameterDefinition(new Mono.Cecil.ByReferenceType(guidT)));
        pinv.Parameters.Add(new Mono.Cecil.ParameterDefinition(new Mono.Cecil.ByReferenceType(ts.IntPtr)));
        pinv.PInvokeInfo = new Mono.Cecil.PInvokeInfo(Mono.Cecil.PInvokeAttributes.CallConvWinapi, "CLRCreateInstance", shimRef);
        pinv.ImplAttributes |= Mono.Cecil.MethodImplAttributes.PreserveSig;
        disp.Methods.Add(pinv);
        var get = new Mono.Cecil.MethodDefinition("XamlShim_GetRuntimeInterfaceAsObject", MA, ts.Object);
        get.Parameters.Add(new Mono.Cecil.ParameterDefinition(guidT));
        get.Parameters.Add(new Mono.Cecil.ParameterDefinition(guidT));
        get.Body.Variables.Add(new Mono.Cecil.Cil.VariableDefinition(ts.IntPtr));
        var il = get.Body.GetILProcessor();
        il.Emit(Mono.Cecil.Cil.OpCodes.Ldarga_S, get.Parameters[0]);
        il.Emit(Mono.Cecil.Cil.OpCodes.Ldarga_S, get.Parameters[1]);
        il.Emit(Mono.Cecil.Cil.OpCodes.Ldloca_S, get.Body.Variables[0]);
        il.Emit(Mono.Cecil.Cil.OpCodes.Call, pinv);
        il.Emit(Mono.Cecil.Cil.OpCodes.Call, M(marshalT, "ThrowExceptionForHR", ts.Void, false, ts.Int32));
        il.Emit(Mono.Cecil.Cil.OpCodes.Ldloc_0);
        il.Emit(Mono.Cecil.Cil.OpCodes.Call, M(marshalT, "GetObjectForIUnknown", ts.Object, false, ts.IntPtr));
        il.Emit(Mono.Cecil.Cil.OpCodes.Ldloc_0);
        il.Emit(Mono.Cecil.Cil.OpCodes.Call, M(marshalT, "Release", ts.Int32, false, ts.IntPtr));
        il.Emit(Mono.Cecil.Cil.OpCodes.Pop);
        il.Emit(Mono.Cecil.Cil.OpCodes.Ret);
        disp.Methods.Add(get);

        // 2. CustomAttributeData.AttributeType helper
        var cad = mod.GetType("Microsoft.UI.Xaml.Markup.Compiler.Lmr.MetadataOnlyCustomAttributeData");
        var cadBase = cad.BaseType;
        var attrHelper = new Mono.Cecil.MethodDefinition("XamlShim_AttributeType", MA, typeT);
        attrHelper.Parameters.Add(new Mono.Cecil.ParameterDefinition(cadBase));
        var ail = attrHelper.Body.GetILProcessor();
        ail.Emit(Mono.Cecil.Cil.OpCodes.Ldarg_0);
        ail.Emit(Mono.Cecil.Cil.OpCodes.Callvirt, M(cadBase, "get_Constructor", T("System.Reflection", "ConstructorInfo"), true));
        ail.Emit(Mono.Cecil.Cil.OpCodes.Callvirt, M(T("System.Reflection", "MemberInfo"), "get_DeclaringType", typeT, true));
        ail.Emit(Mono.Cecil.Cil.OpCodes.Ret);
        cad.Methods.Add(attrHelper);

        // 3. Thread.VolatileRead/Write helpers
        var threadT = T("System.Threading", "Thread");
        var mb = M(threadT, "MemoryBarrier", ts.Void, false);
        var vol = new Dictionary<string, Mono.Cecil.MethodDefinition>();
        Mono.Cecil.MethodDefinition VolHelper(Mono.Cecil.MethodReference r)
        {
            var key = r.Name + ":" + string.Join(",", r.Parameters.Select(p => p.ParameterType.FullName));
            if (vol.TryGetValue(key, out var h)) return h;
            h = new Mono.Cecil.MethodDefinition("XamlShim_" + r.Name + vol.Count, MA, r.ReturnType);
            foreach (var p in r.Parameters) h.Parameters.Add(new Mono.Cecil.ParameterDefinition(p.ParameterType));
            var elem = ((Mono.Cecil.ByReferenceType)r.Parameters[0].ParameterType).ElementType;
            var hil = h.Body.GetILProcessor();
            if (r.Name == "VolatileRead") { hil.Emit(Mono.Cecil.Cil.OpCodes.Ldarg_0); hil.Emit(Mono.Cecil.Cil.OpCodes.Ldobj, elem); hil.Emit(Mono.Cecil.Cil.OpCodes.Call, mb); }
            else { hil.Emit(Mono.Cecil.Cil.OpCodes.Call, mb); hil.Emit(Mono.Cecil.Cil.OpCodes.Ldarg_0); hil.Emit(Mono.Cecil.Cil.OpCodes.Ldarg_1); hil.Emit(Mono.Cecil.Cil.OpCodes.Stobj, elem); }
            hil.Emit(Mono.Cecil.Cil.OpCodes.Ret);
            cad.Methods.Add(h); vol[key] = h; return h;
        }

        // Type equality as .NET Framework has it: same reference, or both set and Equals says so
        Mono.Cecil.MethodDefinition TypeEq(bool negate)
        {
            var h = new Mono.Cecil.MethodDefinition(negate ? "XamlShim_TypeNe" : "XamlShim_TypeEq", MA, ts.Boolean);
            h.Parameters.Add(new Mono.Cecil.ParameterDefinition(typeT));
            h.Parameters.Add(new Mono.Cecil.ParameterDefinition(typeT));
            var hil = h.Body.GetILProcessor();
            var no = hil.Create(Mono.Cecil.Cil.OpCodes.Ldc_I4_0);
            var done = hil.Create(Mono.Cecil.Cil.OpCodes.Nop);
            var yes = hil.Create(Mono.Cecil.Cil.OpCodes.Ldc_I4_1);
            hil.Emit(Mono.Cecil.Cil.OpCodes.Ldarg_0); hil.Emit(Mono.Cecil.Cil.OpCodes.Ldarg_1); hil.Emit(Mono.Cecil.Cil.OpCodes.Beq, yes);
            hil.Emit(Mono.Cecil.Cil.OpCodes.Ldarg_0); hil.Emit(Mono.Cecil.Cil.OpCodes.Brfalse, no);
            hil.Emit(Mono.Cecil.Cil.OpCodes.Ldarg_1); hil.Emit(Mono.Cecil.Cil.OpCodes.Brfalse, no);
            hil.Emit(Mono.Cecil.Cil.OpCodes.Ldarg_0); hil.Emit(Mono.Cecil.Cil.OpCodes.Ldarg_1);
            hil.Emit(Mono.Cecil.Cil.OpCodes.Callvirt, M(ts.Object, "Equals", ts.Boolean, true, ts.Object));
            hil.Emit(Mono.Cecil.Cil.OpCodes.Br, done);
            hil.Append(yes); hil.Emit(Mono.Cecil.Cil.OpCodes.Br, done);
            hil.Append(no);
            hil.Append(done);
            if (negate) { hil.Emit(Mono.Cecil.Cil.OpCodes.Ldc_I4_0); hil.Emit(Mono.Cecil.Cil.OpCodes.Ceq); }
            hil.Emit(Mono.Cecil.Cil.OpCodes.Ret);
            cad.Methods.Add(h);
            return h;
        }
        var typeEq = TypeEq(false);
        var typeNe = TypeEq(true);

        var renames = new Dictionary<string, string> { ["GetUniqueObjectForIUnknown"] = "GetObjectForIUnknown", ["PtrToStringAuto"] = "PtrToStringUni" };
        foreach (var t in mod.GetTypes().ToList())
            foreach (var m in t.Methods.Where(m => m.HasBody && !m.Name.StartsWith("XamlShim_")).ToList())
                foreach (var ins in m.Body.Instructions)
                {
                    if (!(ins.Operand is Mono.Cecil.MethodReference r)) continue;
                    var decl = r.DeclaringType.FullName;
                    if (decl == "System.Runtime.InteropServices.RuntimeEnvironment" && r.Name == "GetRuntimeInterfaceAsObject") { ins.Operand = get; n++; }
                    else if (decl == "System.Runtime.InteropServices.Marshal" && renames.TryGetValue(r.Name, out var nn))
                    {
                        var nr = new Mono.Cecil.MethodReference(nn, r.ReturnType, r.DeclaringType) { HasThis = false };
                        foreach (var p in r.Parameters) nr.Parameters.Add(new Mono.Cecil.ParameterDefinition(p.ParameterType));
                        ins.Operand = nr; n++;
                    }
                    else if (decl == "System.Reflection.CustomAttributeData" && r.Name == "get_AttributeType") { ins.OpCode = Mono.Cecil.Cil.OpCodes.Call; ins.Operand = attrHelper; n++; }
                    else if (decl == "System.Type" && r.Name == "op_Equality") { ins.Operand = typeEq; n++; }
                    else if (decl == "System.Type" && r.Name == "op_Inequality") { ins.Operand = typeNe; n++; }
                    else if (decl == "System.Threading.Thread" && (r.Name == "VolatileRead" || r.Name == "VolatileWrite")) { ins.OpCode = Mono.Cecil.Cil.OpCodes.Call; ins.Operand = VolHelper(r); n++; }
                }

        // 4. [Guid]+[InterfaceType] interfaces without ComImport
        int ni = 0;
        foreach (var t in mod.GetTypes())
            if (t.IsInterface && !t.IsImport
                && t.CustomAttributes.Any(a => a.AttributeType.FullName == "System.Runtime.InteropServices.GuidAttribute")
                && t.CustomAttributes.Any(a => a.AttributeType.FullName == "System.Runtime.InteropServices.InterfaceTypeAttribute"))
            { t.IsImport = true; ni++; }

        asm.Write(dst);
        return $"XamlCompiler.exe patched for Mono: {n} call site(s), {ni} COM interface(s) -> {dst}";
    }
}
