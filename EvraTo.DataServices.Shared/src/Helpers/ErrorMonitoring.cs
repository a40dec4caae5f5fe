/*
 * Collects diagnostic text for one method call and appends it to a per-method, per-day text file
 * when the EnableErrorMonitoring app setting is "1". MonitorMethod must run first to set the file
 * path and write a timestamp line; MonitorParameter adds JSON-serialized arguments; WriteDetails
 * flushes the buffer to disk.
 */
using System;
using System.Configuration;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace EvraTo.DataServices.Shared.Helpers
{
    public class ErrorMonitoring
    {
        private string _path;
        private StringBuilder _jsonDetails = new StringBuilder();
        public void MonitorMethod(string methodName)
        {
            string folder = "C:\\\\ErrorMonitoring";
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // The file name is the method name followed by the current year, month and day digits,
            // so each method gets one file per day.
            _path = folder + "\\" + methodName + "-" + DateTime.Now.Date.Year + DateTime.Now.Date.Month + DateTime.Now.Date.Day + ".txt";
            _jsonDetails.AppendLine(DateTime.Now.ToString());
        }

        public void MonitorParameter(object parameter, string parameterName)
        {
            _jsonDetails.AppendLine(string.Format("{0} -> {1}", parameterName, JsonConvert.SerializeObject(parameter)));
        }

        public void WriteDetails()
        {
            if (ConfigurationManager.AppSettings["EnableErrorMonitoring"] == "1")
            {
                // Any failure writing the file, including a null path when MonitorMethod was never
                // called, is swallowed.
                try
                {
                    _jsonDetails.AppendLine("---------------------");
                    File.AppendAllText(_path, _jsonDetails.ToString());
                }
                catch (Exception)
                {
                }
            }
        }

        public T Deserialize<T>(string fileName) where T : class
        {
            string p = "C:\\\\ErrorMonitoring\\" + fileName + ".txt";
            if (File.Exists(p))
            {
                using (StreamReader r = new StreamReader(p))
                {
                    string json = r.ReadToEnd();
                    return JsonConvert.DeserializeObject<T>(json);
                }
            }
            // Returns null when the file does not exist, since T is a reference type.
            return default(T);
        }
    }
}
