/*
 * Runs JavaScript validation scripts through ClearScript's V8 engine and returns the boolean the
 * script leaves in ReturnValue. Each run gets a fresh engine, disposed afterwards. The engine
 * exposes Form, a helper that reads field values and list rows through FormularioGrillaBO and
 * FormularioListaBO, plus the Console type and the class logger as Log. getInstance creates one
 * shared instance on first use and returns it after that.
 */
using Microsoft.ClearScript;
using Microsoft.ClearScript.V8;
using Newtonsoft.Json;
using PermisoOperacionDatos;
using PermisoOperacionNegocio.BussinessObjects;
using System;
using System.Collections.Generic;
using System.Reflection;

using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Core;

namespace PermisoOperacionNegocio
{
    public class ValidacionScriptUtils
    {

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static ValidacionScriptUtils instance;
        public static ValidacionScriptUtils getInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ValidacionScriptUtils();
                }

                return instance;
            }
        }

        public bool ExecuteScript(string Script)
        {


            using (var engine = new V8ScriptEngine())
            {
  

                
                // Set first so that a script which never assigns ReturnValue yields false.
                engine.Script.ReturnValue = false;
                engine.AddHostObject("Form", HostItemFlags.PrivateAccess, new Formulario());
                engine.AddHostType("Console", typeof(Console) );
                engine.AddHostObject("Log", HostItemFlags.PrivateAccess, log);

                
                engine.Execute(Script);
                return engine.Script.ReturnValue;
            }
        }


        private class Formulario
        {

            public Formulario()
            {

            }

            public string ObtenerValorCampo(long idCampo)
            {
                return FormularioGrillaBO.ObtenerCampo(idCampo).valor ?? "";
            }

            public Decimal ObtenerValorDecimal(long idCampo)
            {
                Decimal valor;
                // If parsing fails, valor stays 0, so empty or non-numeric fields count as zero.
                // Parsing follows the current culture.
                Decimal.TryParse(ObtenerValorCampo(idCampo), out valor);
                return valor;
            }

            public List<DTO.RegistroDTO> ObtenerRegistroLista(long idcampo)
            {
                return FormularioListaBO.ObtenerRegistros(idcampo);
            }

        }
    }
}
