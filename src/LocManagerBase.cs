/// <summary>
/// Declares what a localization manager must provide: its game name, initialization, and
/// per-integer-key lookup of texts and sound names.
/// </summary>
abstract class LocManagerBase {
	// ゲーム名を取得
	internal abstract GameConst.GameName GetGameName();
	// 初期化
	internal abstract void Init();
	// キー<int>で指定したテキスト情報を取得
	internal abstract string GetText( int n , LanguageType option );
	// キー<int>で指定した音声名を取得
	internal abstract string GetSoundName( int n );

	// Finalizer
	~LocManagerBase( ) {
	}

	protected virtual void OnFinalize( ) {
	}
}
