/// <summary>
/// Tween kinds numbered from 0 in order, so all is 0 and look is 7.
/// </summary>
public enum iTweenFSMType{all,move,rotate,scale,shake,position,value,look};
