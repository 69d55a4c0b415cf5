using System;

namespace PurpleAgentRemote.NetStandard
{
    /// <summary>
    /// Holds the state of one game instance. CopyFrom copies every property except Address.
    /// </summary>
    public class InstanceInfo
    {
        /// <summary>
        /// アカウント
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// インスタンス名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// ゲームID
        /// </summary>
        public string GameId { get; set; }

        /// <summary>
        /// サーバー名
        /// </summary>
        public string GameServer { get; set; }

        /// <summary>
        /// キャラ名
        /// </summary>
        public string CharacterName { get; set; }

        /// <summary>
        /// 職業ID
        /// </summary>
        public string ClassId { get; set; }

        /// <summary>
        /// NPGUID
        /// </summary>
        public string NpGuid { get; set; }

        /// <summary>
        /// 起動種別
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// インスタンスの番号
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// 進捗
        /// </summary>
        public int Progress { get; set; }

        /// <summary>
        /// The underlying values are kStop = 0 and kStart = 1, so a default-initialized Status is
        /// kStop.
        /// </summary>
        public enum InstanceStatus
        {
            kStop,
            kStart
        }
        /// <summary>
        /// インスタンスの起動ステータス
        /// </summary>
        public InstanceStatus Status { get; set; }

        /// <summary>
        /// インスタンスの起動制御が行えるかどうか
        /// </summary>
        public bool Lock { get; set; }

        /// <summary>
        /// ホーム画面が開けるかどうか
        /// </summary>
        public bool IsMain { get; set; }

        /// <summary>
        /// インスタンスのホーム画面に戻る情報。tripleEscapeは3回ESCを実行する。
        /// </summary>
        public string Return { get; set; }

        /// <summary>
        /// サービスネットワーク
        /// </summary>
        public string ServiceNetwork { get; set; }

        /// <summary>
        /// 実行アドレス
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// アップデート対象のディレクトリ
        /// </summary>
        public string TargetDirectory { get; set; }

        /// <summary>
        /// パープルボックスコード
        /// </summary>
        public string PurpleBoxCode { get; set; }

        /// <summary>
        /// ポータルサイトから取得できるタグ情報
        /// </summary>
        public string Tag { get; set; }

        public enum ClientType { kPC, kBlueStacks }

        /// <summary>
        /// インスタンス情報のコピーを行います。
        /// </summary>
        /// <param name="info"></param>
        public void CopyFrom(InstanceInfo info)
        {
            // This is a shallow field-by-field copy. A null info throws NullReferenceException.
            this.Account = info.Account;
            this.Name = info.Name;
            this.GameId = info.GameId;
            this.GameServer = info.GameServer;
            this.CharacterName = info.CharacterName;
            this.ClassId = info.ClassId;
            this.NpGuid = info.NpGuid;
            this.Type = info.Type;
            this.Number = info.Number;
            this.Progress = info.Progress;
            this.Status = info.Status;
            this.Lock = info.Lock;
            this.IsMain = info.IsMain;
            this.Return = info.Return;
            this.ServiceNetwork = info.ServiceNetwork;
            this.Address = info.Address;
            this.TargetDirectory = info.TargetDirectory;
            this.PurpleBoxCode = info.PurpleBoxCode;
            this.Tag = info.Tag;
        }
    }
}
