using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

namespace Garnodor
{
    public class MachineLearning : MonoBehaviour
    {
        private static MachineLearning _instance;
        private static Editor.GarnodorSettings settings;
        private static readonly List<Experiment> Experiments = new List<Experiment>();

        private const string FeatureEndpoint = "https://analytics.example/ml_features";
        private const string RevenueEndpoint = "https://analytics.example/ml_revenue";

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        private static void InitializeAfterLoad()
        {
            if (Resources.FindObjectsOfTypeAll<MachineLearning>().Length > 0)
            {
                return;
            }

            if (GarnodorKeys.GetActiveExperiments().Length == 0)
            {
                return;
            }

            Experiments.AddRange(GarnodorKeys.GetActiveExperiments());
            settings = Editor.GarnodorSettings.FindSettings();

            var instance = new GameObject("GarnodorMachineLearning").AddComponent<MachineLearning>();
            _instance = instance;
            DontDestroyOnLoad(_instance);
            instance.Invoke(nameof(instance.Init), 10);
        }

        private static bool IsNewInstall
        {
            get { return !PlayerPrefs.HasKey("GGFirstRun"); }
        }

        private void Init()
        {
            MaxSdkCallbacks.Interstitial.OnAdRevenuePaidEvent += (s, info) => ReportExperimentRevenue(new Dictionary<string, object>
            {
                { "adtype", "interstitial" },
                { nameof(info.Revenue), info.Revenue }
            });
            MaxSdkCallbacks.MRec.OnAdRevenuePaidEvent += (s, info) => ReportExperimentRevenue(new Dictionary<string, object>
            {
                { "adtype", "banner" },
                { nameof(info.Revenue), info.Revenue }
            });
            MaxSdkCallbacks.Rewarded.OnAdRevenuePaidEvent += (s, info) => ReportExperimentRevenue(new Dictionary<string, object>
            {
                { "adtype", "rewarded" },
                { nameof(info.Revenue), info.Revenue }
            });
        }

        private void OnAdRevenue(string adType, float revenue)
        {
            var jsonObject = GetExperimentDefaultJsonObject();
            if (jsonObject.IsNull)
            {
                return;
            }

            jsonObject.AddField("adtype", adType);
            jsonObject.AddField("revenue", revenue);
            _instance.StartCoroutine(ReportExperimentRevenueToServer(new Dictionary<string, object>
            {
                {"path", Experiment.RevenueKPI},
                {"revenueData", jsonObject},
            }));
        }

        internal static Dictionary<string, object> GetExperimentParameters()
        {
            return Experiments.ToDictionary(experiment => experiment.id, experiment => (object) experiment.original);
        }

        public static bool IsExperimentActive(string experimentId)
        {
            return Experiments.Any(e => e.id == experimentId);
        }

        public static void PredictBooleanWithExperiment(string experimentId, Dictionary<string, object> features,
            Action<bool, int> callback)
        {
            _instance.StartCoroutine(GetExperimentResultFromServer(experimentId, features, callback));
        }

        private static void ReportExperimentRevenue(Dictionary<string, object> revenueData)
        {
            var jsonObject = GetExperimentDefaultJsonObject();
            if (jsonObject.IsNull)
            {
                return;
            }

            AddDictionaryToJsonObject(revenueData, jsonObject);
            _instance.StartCoroutine(ReportExperimentRevenueToServer(new Dictionary<string, object>
            {
                {"path", Experiment.RevenueKPI},
                {"revenueData", jsonObject},
            }));
        }

        private static JSONObject GetExperimentDefaultJsonObject()
        {
            return new JSONObject();
        }

        private static IEnumerator ReportExperimentRevenueToServer(Dictionary<string, object> kpis)
        {
            var json = new JSONObject(kpis).ToString();
            CLog.Log(json);
            var request = new UnityWebRequest(settings.MachineLearningRevenueEndpoint, "POST");
            request.SetRequestHeader("Content-Type", "application/json");
            request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
            request.downloadHandler = new DownloadHandlerBuffer();

            yield return request.SendWebRequest();

            if (request.result != UnityWebRequest.Result.Success)
            {
                if (request.error == "HTTP/1.1 500 Internal Server Error")
                {
                    CLog.Log("上报机器学习数据错误!".Color("red"));
                }
                else if (request.error.Contains("Cannot connect to destination host", StringComparison.Ordinal))
                {
                    CLog.Log("上报机器学习数据错误。 无法连接到目标主机!".Color("red"));
                }
            }
            else
            {
                CLog.Log("上报机器学习数据成功!!!".Color("blue"));
            }

            request.Dispose();
        }

        private static void AddDictionaryToJsonObject(Dictionary<string, object> dict, JSONObject jsonObject)
        {
            foreach (var k in dict.Keys.ToArray())
            {
                var v = dict[k];
                switch (v)
                {
                    case string vS:
                        jsonObject.AddField(k, vS);
                        break;
                    case int vI:
                        jsonObject.AddField(k, vI);
                        break;
                    case long vL:
                        jsonObject.AddField(k, vL);
                        break;
                    case bool vB:
                        jsonObject.AddField(k, vB);
                        break;
                    case double vD:
                        jsonObject.AddField(k, vD);
                        break;
                    case float vF:
                        jsonObject.AddField(k, vF);
                        break;
                    default:
                        jsonObject.AddField(k, (string) v);
                        break;
                }
            }
        }
        
        private static IEnumerator GetExperimentResultFromServer(string experimentId, Dictionary<string, object> features,
            Action<bool, int> callback)
        {
            var jsonResult = new JSONObject();
            var jsonObject = GetExperimentDefaultJsonObject();
            if (jsonObject.IsNull)
            {
                callback?.Invoke(Experiments.First(e => e.id == experimentId).original, Random.Range(0, 1000));
                yield break;
            }

            jsonObject.AddField("model_name", experimentId);
            AddDictionaryToJsonObject(features, jsonObject);

            jsonObject.AddField("token", GarnodorKeys.Token());
            if (GarnodorKeys.PackageName() != settings.PackageName)
            {
                jsonObject.AddField("package", GarnodorKeys.PackageName());
                jsonObject.AddField("platform", GarnodorKeys.Platform());
            }
#if GARNODOR
            var request = new UnityWebRequest(FeatureEndpoint, "POST");
#else
            var request = new UnityWebRequest(settings.MachineLearningFeatureEndpoint, "POST");
#endif
            request.SetRequestHeader("Content-Type", "application/json");
            var body = Encoding.UTF8.GetBytes(jsonObject.ToString());
            request.uploadHandler = new UploadHandlerRaw(body);
            request.downloadHandler = new DownloadHandlerBuffer();

            CLog.Log($"/ml_features:{experimentId}");

            yield return request.SendWebRequest();

            if (request.result != UnityWebRequest.Result.Success)
            {
                if (request.error == "HTTP/1.1 404 Not Found")
                {
                    CLog.Log("后端没有此实验ID".Color("red"));
                    callback?.Invoke(Experiments.First(e => e.id == experimentId).original, Random.Range(0, 1000));
                }
                else if (request.error == "HTTP/1.1 500 Internal Server Error")
                {
                    CLog.Log("发生错误!".Color("red"));
                    callback?.Invoke(Experiments.First(e => e.id == experimentId).original, Random.Range(0, 1000));
                }
                else if (request.error.Contains("Cannot connect to destination host", StringComparison.Ordinal))
                {
                    CLog.Log("无法连接到目标主机!".Color("red"));
                    callback?.Invoke(Experiments.First(e => e.id == experimentId).original, Random.Range(0, 1000));
                }
                else
                {
                    callback?.Invoke(Experiments.First(e => e.id == experimentId).original, Random.Range(0, 1000));
                }
            }
            else
            {
                var responseResult = new JSONObject((request.downloadHandler as DownloadHandlerBuffer)?.text);

                jsonResult.AddField("result", responseResult["prediction"].Boolean);
                jsonResult.AddField("prediction_id", responseResult["prediction_id"].Int);

                CLog.Log($"/ml_features response:{jsonResult}");

                CLog.Log("预测成功!!!".Color("blue"));
                callback?.Invoke(jsonResult["result"].Boolean, jsonResult["prediction_id"].Int);
            }

            request.Dispose();
        }
    }
}
