/*
 * Holds the game's user-facing text as rectangular arrays whose first index selects the language,
 * with three language rows in every table, and exposes getters that use GameData.languageNum as
 * that first index. Callers pass only the remaining indices, so changing the language number
 * switches every lookup at once. C# rectangular arrays force equal row lengths, so an index valid
 * for one language is valid for all three. Any index out of range, languageNum included, throws
 * IndexOutOfRangeException. getRandWinLose is the only getter that picks an index itself.
 */
using UnityEngine;

public static class GameStrings {

	/// <summary>
	/// Shape [3,6]: the second index is the weapon slot, 0 to 5, matching the six weapon blocks in
	/// weaponProperties and weaponDescriptions.
	/// </summary>
	public static readonly string[, ] weaponNames = new string[, ] { {
			"Pistol",
			"Shotgun",
			"Uzi",
			"Rocket",
			"Crossbow",
			"Flamethr."
		}, {
			"Pistola",
			"Escopeta",
			"Uzi",
			"Cohete",
			"Ballesta",
			"Lanzallam."
		}, {
			"권총",
			"엽총",
			"따발총",
			"로켓포",
			"석궁",
			"화염방사기"
		}
	};

	/// <summary>
	/// Shape [3,2]: two entries per language; the second index, 0 or 1, matches the two blocks in
	/// houseProperties and houseDescriptions.
	/// </summary>
	public static readonly string[, ] houseNames = new string[, ] { {
			"Base",
			"Turrets"
		}, {
			"Base",
			"Torres"
		}, {
			"내 집",
			"조력자"
		}
	};

	/// <summary>
	/// Shape [3,6,4]: four property labels for each weapon slot, indexed by m from 0 to 3. Slot
	/// meaning varies per weapon, e.g. position 2 is accuracy for the first weapons but radius or
	/// piercing for others, so m has no fixed meaning across weapons.
	/// </summary>
	public static readonly string[, , ] weaponProperties = new string[, , ] { {
			{
				"Power",
				"Fire rate",
				"Accuracy",
				"Pushback"
			},
			{
				"Power",
				"Fire rate",
				"Accuracy",
				"Shells"
			},
			{
				"Power",
				"Fire rate",
				"Accuracy",
				"Pushback"
			},
			{
				"Power",
				"Fire rate",
				"Radius",
				"Pushback"
			},
			{
				"Power",
				"Fire rate",
				"Piercing",
				"Arrows"
			},
			{
				"Power",
				"Density",
				"Distance",
				""
			}
		}, {
			{
				"Daño",
				"Velocidad",
				"Punteria",
				"Retroceso"
			},
			{
				"Daño",
				"Velocidad",
				"Punteria",
				"Proyectiles"
			},
			{
				"Daño",
				"Velocidad",
				"Punteria",
				"Retroceso"
			},
			{
				"Daño",
				"Velocidad",
				"Radio",
				"Retroceso"
			},
			{
				"Daño",
				"Velocidad",
				"Perforar",
				"Flechas"
			},
			{
				"Daño",
				"Densidad",
				"Alcance",
				""
			}
		}, {
			{
				"파워",
				"장전 속도",
				"정확도",
				"밀쳐내기"
			},
			{
				"파워",
				"장전 속도",
				"정확도",
				"탄약"
			},
			{
				"파워",
				"장전 속도",
				"정확도",
				"밀쳐내기"
			},
			{
				"파워",
				"장전 속도",
				"반경",
				"밀쳐내기"
			},
			{
				"파워",
				"장전 속도",
				"관통 정도",
				"화살"
			},
			{
				"파워",
				"불의 세기",
				"불의 크기",
				""
			}
		}
	};
	
	/// <summary>
	/// Shape [3,2,4]: four labels for each of the two houseNames entries, paired position by
	/// position with houseDescriptions.
	/// </summary>
	public static readonly string[, , ] houseProperties = new string[, , ] { {
			{
				"Health",
				"Repair",
				"Glue Bomb",
				"Shield"
			},
			{
				"Amount",
				"Power",
				"Fire rate",
				"Range"
			}
		}, {
			{
				"Vida",
				"Reparar",
				"Pegamento",
				"Escudo"
			},
			{
				"Cantidad",
				"Fuerza",
				"Velocidad",
				"Rango"
			}
		}, {
		    {
				"라이프",
				"회복",
				"끈끈이 트랩",
				"방어막"
			},
			{
				"갯수",
				"파워",
				"장전 속도",
				"슈팅 범위"
			}
		}
	};

	/// <summary>
	/// Shape [3,6,4], the same layout as weaponProperties, so one weapon and property pair fetches
	/// both a label and its explanation.
	/// </summary>
	public static readonly string[, , ] weaponDescriptions = new string[, , ] { {
			{
				"Damage dealt to the zombies.",
				"Number of shots per second.",
				"Error percentage in your aim.",
				"Knockback force of the weapon."
			},
			{
				"Damage dealt to the zombies.",
				"Number of shots per second.",
				"Error percentage in your aim.",
				"Number of shells per shot."
			},
			{
				"Damage dealt to the zombies.",
				"Number of shots per second.",
				"Error percentage in your aim.",
				"Knockback force of the weapon."
			},
			{
				"Damage dealt to the zombies.",
				"Number of shots per second.",
				"Radius of the explosion.",
				"Knockback force of the weapon."
			},
			{
				"Damage dealt to the zombies.",
				"Number of shots per second.",
				"Probability of piercing an enemy.",
				"Number of arrows per shot."
			},
			{
				"Damage dealt to the zombies.",
				"Density of the flame.",
				"Reach of the fire.",
				""
			}
		}, {
			{
				"Daño que reciben los zombies.",
				"Disparos por segundo.",
				"Porcentaje de error.",
				"Fuerza de retroceso de la arma."
			},
			{
				"Daño que reciben los zombies.",
				"Disparos por segundo.",
				"Porcentaje de error.",
				"Numero de proyectiles."
			},
			{
				"Daño que reciben los zombies.",
				"Disparos por segundo.",
				"Porcentaje de error.",
				"Fuerza de retroceso de la arma."
			},
			{
				"Daño que reciben los zombies.",
				"Disparos por segundo.",
				"Alcance de la explosion.",
				"Fuerza de retroceso de la arma."
			},
			{
				"Daño que reciben los zombies.",
				"Disparos por segundo.",
				"Probabilidad de perforar.",
				"Numero de flechas por disparo."
			},
			{
				"Daño que reciben los zombies.",
				"Densidad de la llama.",
				"Alcance del fuego.",
				""
			}
		}, {
			{
				"적을 가격해 버릴 수 있는 힘.",
				"초당 발사 할 수 있는 횟수.",
				"조준 에러의 확률 (낮을수록 굿).",
				"발사시 적을 뒤로 밀쳐내는 힘."
			},
			{
				"적을 가격해 버릴 수 있는 힘.",
				"초당 발사 할 수 있는 횟수.",
				"조준 에러의 확률 (낮을수록 굿).",
				"한방에 쏴버릴수 있는 탄약 갯수."
			},
			{
				"적을 가격해 버릴 수 있는 힘.",
				"초당 발사 할 수 있는 횟수.",
				"조준 에러의 확률 (낮을수록 굿).",
				"발사시 적을 뒤로 밀쳐내는 힘."
			},
			{
				"적을 가격해 버릴 수 있는 힘.",
				"초당 발사 할 수 있는 횟수.",
				"폭발의 반경.",
				"발사시 적을 뒤로 밀쳐내는 힘."
			},
			{
				"적을 가격해 버릴 수 있는 힘.",
				"초당 발사 할 수 있는 횟수.",
				"화살이 적을 관통 할 확률.",
				"한번에 쏠 수 있는 화살 갯수."
			},
			{
				"적을 가격해 버릴 수 있는 힘.",
				"불의 세기(불의 높이와는 상관X).",
				"불이 적에게 닿는 거리.",
				""
			}
		}
	};

	/// <summary>
	/// Shape [3,2,4], parallel to houseProperties entry for entry.
	/// </summary>
	public static readonly string[,,] houseDescriptions = new string[,,] { {
			{
				"Durability of your base.",
				"Time to recover health.",
				"Delay of the glue bomb.",
				"Duration of the shield."
			},
			{
				"Number of turrets.",
				"Damage dealt to the zombies.",
				"Number of shots per second.",
				"Shooting range of the turret."
			}
		}, {
			{
				"Resistencia de tu base.",
				"Velocidad de reparo.",
				"Duracion de la bomba de pega.",
				"Duracion del escudo."
			},
			{
				"Numero de torres.",
				"Daño que reciben los zombies.",
				"Disparos por segundo.",
				"Rango de la torre."
			}
		}, {
		    {
				"생존력.",
				"게이지 회복 시간.",
				"재사용을 위한 충전 시간.",
				"쉴드 지속시간."
			},
			{
				"조력자 수.",
				"적을 가격해 버릴 수 있는 힘.",
				"초당 발사 할 수 있는 횟수.",
				"발사 가능 거리 ."
			}
		}
	};

	/// <summary>
	/// Shape [3,34]: a flat list addressed only by position, so inserting an entry shifts every
	/// later index seen through getMenu in all three rows; multi-line entries carry their own \n
	/// breaks.
	/// </summary>
	public static readonly string[, ] menuStrings = new string[, ] { {
			"Not enough money!",
			"It seems like you cannot buy this\nitem now. Would you like to go\nto the market?",
			"Get more money!",
			"Do you want to get stronger?\nGet everything that you need in\nthe market right now!",
			"Money:",
			"Level:",
			"Games",
			"Today",
			"Play",
			"Rate me",
			"Market",
			"Zombies Killed:",
			"Time Survived:",
            "To Menu",
			"Continue",
            "Double Money!",
			"Close",
			"To Market",
			"Games until",
			"Rush Time",
            "Next",
			"Replay",
			"Next level: ",
			"Welcome to the market!\nIf you buy any item from this place\nyou will not get ads ever again!",
			"The glue slows enemies down!\nClick the bomb button to select it\nand then click on the screen!",
			"Are you sure?",
			"Do you want to quit\nZombie Attack?",
			"No",
			"Yes",
			"Help",
			"Total:",
			"Rate Zombie Attack",
			"If you enjoy Zombie Attack or\nhave any suggestion, please take\na moment to rate the game!\nThank you for your support :)",
			"Remind me later"
		}, {
			"Necesitas dinero!",
			"No dispones del dinero suficiente\npara comprar este objeto.\nQuieres ir a la tienda?",
			"Consigue mas dinero!",
			"Quieres hacerte mas fuerte?\nConsigue todo lo que necesitas\nen la tienda ahora mismo!",
			"Dinero:",
			"Level:",
			"Partidas",
			"Hoy",
			"Jugar",
			"Rate me",
			"Tienda",
			"Zombies Elim.:",
			"Tiempo:",
            "Al Menu",
			"Continuar",
            "Doble Dinero!",
            "Cerrar",
			"Tienda",
			"Partidas para",
			"Rush Time",
            "Siguiente",
			"Reintentar",
			"Siguiente nivel: ",
			"Bienvenido a la tienda!\nPor la compra de cualquier item dejaras\nde recibir anuncios para siempre!",
			"Reduce la velocidad de los zombies!\nPrimero haz click en el boton\ny luego haz click en la pantalla!",
			"Estas seguro?",
			"Quieres salir de\nZombie Attack?",
			"No",
			"Si",
			"Ayuda",
			"Total:",
			"Puntua Zombie Attack",
			"Si te gusta Zombie Attack o tienes\ncualquier sugerencia, por favor\ntomate un segundo y puntualo!\nGracias por tu soporte :)",
			"Mas tarde"
		}, {
		    "코인이 부족하군요!",
			"이 아이템을 아직 살 수가 없어요ㅠ\n마켓으로 사러 가실까요?",
			"코인이 필요하신가요?",
			"적을 단숨에 물리치고 싶으신가요?\n당장 마켓으로 가세요\n당신이 필요한 모든것이 마켓에!",
			"코인:",
			"Level:",
			"오늘의",
			"게임 수",
			"시작하기",
			"Rate me",
			"마켓가기",
			"죽인 좀비의 수:",
			"생존시간:",
            "메뉴가기",
			"계속하기",
			"코인 두배!",
            "닫기",
			"마켓 가기",
			"더먹어찬스까지",
			"남은 횟수",
			"다음 레벨",
			"다시하기",
			"다음 레벨: ",
			"웰컴 투 마켓!\n단 한번의 아이템 구매만으로도\n광고를 더이상 안 볼 수 있다는 사실!",
			"적들의 속도를 늦추는 아이템!\n끈끈이 트랩 버튼을 클릭하고\n목표물을 향해 또 한번 클릭!",
			"Are you sure?",
			"좀비어택을 종료 하시겠습니까?",
			"아니요",
			"네",
			"도움말",
			"총 획득금액:",
			"좀비어택에 별점주기!",
			"좀비어택이 재밌다거나,\n제안 혹은 건의를 하실게 있다면\n서슴없이 코멘트와 별점을 달아주세요!\n항상 귀기울여 듣겠습니다^^ :)",
			"나중에"
		}
	};

	/// <summary>
	/// Shape [3,7], addressed by position through getFacebook; some entries are short labels,
	/// others multi-line messages with embedded \n breaks.
	/// </summary>
	public static readonly string[, ] facebookStrings = new string[, ] { {
			"Recommend to",
			"Kill some zombies with me!",
			"Share & get",
			"Congratulations!",
			"You can invite more friends\ntomorrow for more money!",
			"Thank you!",
			"You already invited some\nfriends today, try tomorrow\nto get more money!"
		}, {
			"Recomendar a",
			"Aplasta zombies conmigo!",
			"Comparte por",
			"Felicidades!",
			"Puedes invitar a mas amigos\nmañana por mas dinero!",
			"Gracias!",
			"Ya has invitado a alguien\nhoy, prueba mañana\npara obtener mas dinero!"
		}, {
		    "추천하기",
			"이렇게 더운 날 지루한 게임? 옴마~? 앙~대요! 더위를 통째로 날려 버릴 '좀비어택'하쎄요~ ",
			"공유하고 공짜로!",
			"Congratulations!",
			"내일 또 다시 친구초대하고\n공짜 코인 얻으세요!",
			"Thank you",
			"이미 공짜 코인을 얻으셨네요!\n내일 다시 친구초대하고\n공짜 코인 얻으세요!"
		}
	};

	/// <summary>
	/// Shape [3,12]: entries come as title and body pairs at even and odd positions, e.g. 6 and 7
	/// hold an error title and its message, 8 and 9 a loading title and its text.
	/// </summary>
	public static readonly string[, ] billingStrings = new string[, ] { {
			"Unavailable",
			"Unfortunately, it seems like\nbilling is not available now.\nPlease try again later.",
			"Loading...",
			"We are processing your order.\nThis process can take a few\nseconds, please wait...",
			"Thank you!",
			"Your item has been delivered!\nWe hope that you enjoy it!",
			"Error",
			"There was an error during the\npurchase of your item.\nPlease try again.",
			"Loading...",
			"We are checking the\ninternet connection.\nPlease wait...",
			"Loading...",
			"Please wait..."
		}, {
			"No disponible",
			"Parece ser que el servicio\nno esta disponible.\nPor favor, pruebe mas tarde.",
			"Cargando...",
			"Estamos procesando su orden.\nEste proceso puede tardar unos\nsegundos, por favor espere...",
			"Gracias!",
			"La compra se ha producido de\nforma satisfactoria!",
			"Error",
			"Ha habido un error durante\nla compra del producto.\nPor favor, intentalo de nuevo.",
			"Cargando...",
			"Estamos comprobando la\nconexion a internet.\nPor favor, espere...",
			"Cargando...",
			"Por favor, espere..."
		}, {
		    "Unavailable",
			"으윽.... 서비스에 연결을...\n할 수 없습니다ㅠ\n나중에 다시 시도해주세요..",
			"Loading...",
			"결제를 진행중 입니다.\n아주 조금 걸릴것이니\n잠시만 기다려주세요.. ",
			"감사합니다!",
			"결제에 성공했습니다!\n즐거운 게임 되세요^^", "Error",
			"으윽....결제 도중 에러가\n발생했습니다..ㅠㅠ\n다시 한번 더 시도해 주세요 ",
			"Loading...",
			"인터넷 연결을 확인중 입니다.\n잠시만 기다려주세요..", 
			"Loading...",
			"로딩중입니다.\n잠시만 기다려 주세요.."
		}
	};

	/// <summary>
	/// Shape [3,2,4]: the middle index picks one of two groups, success lines at 0 and defeat lines
	/// at 1, each offering four interchangeable messages for getRandWinLose to choose from.
	/// </summary>
	public static readonly string[,,] winLoseStrings = new string[,,] { {
			{
				"You survived another day!",
				"You killed all the zombies!",
				"You finished in one piece!",
				"Good job, you got them!"
			},
			{
				"They got you...",
				"Having trouble? Try a new weapon!",
				"Save for some important\nupgrades if you are stuck!",
				"They got you..."
			}
		}, {
			{
				"Has sobrevivido un dia mas!",
				"Has matado a todos los zombies!",
				"Has salido de una pieza!",
				"Buen trabajo, lo has conseguido!"
			},
			{
				"They got you...",
				"Having trouble? Try a new weapon!",
				"Save for some important\nupgrades if you are stuck!",
				"They got you..."
			}
		}, {
			{
				"You survived another day!",
				"You killed all the zombies!",
				"You finished in one piece!",
				"Good job, you got them!"
			},
			{
				"They got you...",
				"Having trouble? Try a new weapon!",
				"Save for some important\nupgrades if you are stuck!",
				"They got you..."
			}
		}
	};

	/// <summary>
	/// Shape [3,12,3]: twelve zombie types, each with a two-part name at positions 0 and 1 and a
	/// multi-line description at 2. Each language fixes its own word order within the name pair, so
	/// the parts read correctly in index order.
	/// </summary>
	public static readonly string[,,] zombies = new string[,,] { {
			{
				"Weak",
				"Corpse",
				"Very frail and not too fast.\nThey are dangerous in groups!"
			},
			{
				"Brain",
				"Muncher",
				"Extremely slow but very big.\nThey cover other zombies from fire!"
			},
			{
				"Infected",
				"Spitter",
				"They spit at you when close.\nKill them before they can attack you!"
			},
			{
				"Exploding",
				"Zombie",
				"Extremely fast and agile.\nEliminate them before they explode!"
			},
			{
				"Ordinary",
				"Corpse",
				"Tougher and faster than before.\nThey are dangerous in groups!"
			},
			{
				"Brain",
				"Eater",
				"Extremely slow but sturdy.\nKill them or they will cover everyone!"
			},
			{
				"Toxic",
				"Spitter",
				"They can shoot farther.\nKill them before a group gathers!"
			},
			{
				"Suicidal",
				"Zombie",
				"Faster and stronger explosion.\nEliminate him before it explodes!"
			},
			{
				"Sturdy",
				"Corpse",
				"Tougher and faster than before\nThey are dangerous in groups!"
			},
			{
				"Flesh",
				"Eater",
				"Extremely slow but very big.\nThey cover other zombies from fire!"
			},
			{
				"Poisonous",
				"Spitter",
				"They can shoot farther\nKill it before it can attack you!"
			},
			{
				"Bursting",
				"Zombie",
				"Extremely fast and agile.\nEliminate him before it explodes!"
			}
		}, {
			{
				"Cadaver",
				"Debil",
				"Flojos y no muy rapidos.\nSon peligrosos en grupo!"
			},
			{
				"Come",
				"Cerebros",
				"Enormes y extremadamente lentos.\nCubren a otros zombies del fuego!"
			},
			{
				"Esputo",
				"Infectado",
				"Te escupen cuando estan cerca.\nMatalos antes de que te ataquen!"
			},
			{
				"Zombie",
				"Explosivo",
				"Extremadamente rapido y agil.\nEliminalos antes de que exploten!"
			},
			{
				"Cadaver",
				"Corriente",
				"Mas rapidos y fuertes que antes.\nSon peligrosos en grupo!"
			},
			{
				"Devorador",
				"de tripas",
				"Resistentes pero muy lentos.\nMatalos o protegeran al resto!"
			},
			{
				"Esputo",
				"Toxico",
				"Pueden escupir mas lejos.\nEliminalos antes de que sea tarde!"
			},
			{
				"Zombie",
				"Suicida",
				"Mas rapido y explosivo.\nDestruyelo antes de que explote!"
			},
			{
				"Cadaver",
				"Robusto",
				"Mas rapidos y fuertes que antes.\nSon peligrosos en grupo!"
			},
			{
				"Horror",
				"Insaciable",
				"Resistentes pero muy lentos.\nCubren a otros zombies del fuego!"
			},
			{
				"Esputo",
				"Venenoso",
				"Pueden escupir mas lejos.\nEliminalos antes de que te ataquen!"
			},
			{
				"Zombie",
				"Fulminante",
				"Extremadamente rapido y agil.\nEliminalos antes de que exploten!"
			}
		}, {
		    {
				"비실비실",
				"워커",
				"비실비실하며 느림.\n떼거지로 나타날때를 조심해야함."
			},
			{
				"레알커",
				"워커",
				"드럽게 크고 드럽게 느림.\n덩치가 커서 길막이 심함."
			},
			{
				"스모커",
				"워커",
				"가까이 왔을때 침을 뱉음.\n침공격을 조심하라"
			},
			{
				"자폭",
				"워커",
				"드럽게 빠름.\n자폭이 때론 무서운법.."
			},
			{
				"얼빠진",
				"워커",
				"비실비실이 보단 빠르고 강함.\n그룹을 조심."
			},
			{
				"왕커",
				"워커",
				"무쟈게 느리지만 견고함.\n뚱뚱하지만 건강한 이상한 워커."
			},
			{
				"가래",
				"워커",
				"좀 더 먼거리 침 뱉기 가능.\n더러워..."
			},
			{
				"물귀신",
				"워커",
				"더 빠르고 더 강력한 자폭.\n자폭을 조심하라."
			},
			{
				"노멀평범",
				"워커",
				"더 강하고 더 빠름.\n역시 그룹일 때를 조심."
			},
			{
				"완전커",
				"워커",
				"무쟈게 느리지만 끈질긴 생명력.\n레알커..왕커..완전커."
			},
			{
				"포이즌",
				"워커",
				"장거리 침 뱉기 가능.\n카악 퉤 칵 퉤."
			},
			{
				"폭발",
				"워커",
				"무쟈게 빠르고 빠름.\n빨라서 처리하기 힘듦.."
			}
		}
	};

	/// <summary>
	/// Shape [3,6]: preformatted display text with the currency symbol and decimal separator
	/// already set for each language row, not numeric values.
	/// </summary>
	public static readonly string[,] prices = new string[,] { {
			"0.99$",
			"1.99$",
			"2.99$",
			"3.99$",
			"4.99$",
			"9.99$"
		}, {
			"0,99€",
			"1,99€",
			"2,99€",
			"3,99€",
			"4,99€",
			"9,99€"
		}, {
			"1천원",
			"2천원",
			"3천원",
			"4천원",
			"5천원",
			"1만원"
		}
	};

	/// <summary>
	/// Shape [3,7], positional like menuStrings; positions 0 and 2 are short headings and the long
	/// entries carry their own \n and blank-line paragraph breaks.
	/// </summary>
	public static readonly string[, ] helpStrings = new string[, ] { {
			"Instructions",
			"After everyone became a zombie, only\nyour house and you are left standing!\n\nTo shoot, touch anywhere in the screen.\nYou can keep shooting if you don't lift\nyour finger from the screen.\n\nAfter you get some money, you can\nupgrade your weapons, buy new\nones and stregthen your base.\n\nGood luck!",
			"Turrets and tools",
			"Turrets help you to kill zombies!\nEach turret aims and shoots\nautomatically to the zombies.",
			"The glue bomb slows down the\nzombies! To use it press the\nbutton and then touch the target.",
			"The shield protects you from\nall damage for a short time.\nTouch the button to use it.",
			"Every five games it's Rush Time!\n\nWhen this image appears, the amount of\nmoney that every zombie drops doubles!\nTake advantage of this situations trying\nto kill as many zombies as possible!"
		}, {
			"Instrucciones",
			"Ahora que todo el mundo se ha convertido\nen zombie, solo quedais tu casa y tu!\n\nPara disparar, toca cualquier lugar de la\npantalla. Para seguir disparando, no\nlevantes el dedo de la pantalla.\n\nCuando consigas algunas monedas\npuedes mejorar y comprar nuevas armas,\nademas de fortalecer tu casa.\n\nBuena suerte!",
			"Herramientas",
			"Las torres te ayudan a matar\nzombies! Cada torre apunta y\ndispara automaticamente.",
			"La bomba de pegamento hace\nlentos a los zombies! Presiona\nel boton y luego toca tu objetivo.",
			"El escudo te protege de todo\ndaño por un tiempo limitado.\nPresiona el boton para usarlo.",
			"Cada cinco partidas es Rush Time!\n\nDurante esta partida los zombies dan\nel doble de dinero! Aprovechate de la\nsituacion y elimina a tantos zombies\ncomo te sea posible!"
		}, {
		    "게임 소개",
			"당신과 당신의 집을 제외한 세상의 모든 것이\n좀비로 변해버렸고 당신은 좀비들로부터\n당신과 당신의 집을 지켜야 한다!\n\n무기는 화면 아무곳이나 클릭하면 슈팅가능.\n또한 손가락을 떼지않고 계속 적을 조준해\n누르고 있으면 자동으로 연속 슈팅가능.\n\n게임을 통해 받은 코인을 사용하여 무기를\n업그레이드 할 수도, 새로운 무기를 살 수도,\n집의 방어력을 더 높일 수도 있고 그렇지않고\n코인을 사용하기 싫다면 죽을때 무덤으로\n가지고 들어가도 됨. 굿 럭!",
			"아이템 설명",
			"조력자-당신을 도와주는 아템!\n각각의 조력자들은 좀비들을 향해\n조준하고 무기발사를 해준다.",
			"끈끈이트랩-좀비 속력 다운 아템\n사용하기 위해선 그 버튼을 누르고\n죽이고픈 좀비를 향해 발사해준다.",
			"방어막-당신을 보호해주는 아템\n잠시동안 어택으로부터 보호해줌.\n버튼을 클릭하여 사용하면 됨.",
			"매 다섯게임마다 더먹어 찬스!\n\n더먹어 찬스때 좀비를 죽이면 코인이 두배~\n주의! 더먹어 찬스때 게임 뒤로가기하면\n두배고뭐고 얄짤없으니 주의.\n한번 떠난 배는 다시 돌아오지않는법."
		}
	};


	/// <summary>
	/// n must be 0 to 5; the language is read from GameData.languageNum on each call, so a change
	/// takes effect on the next lookup.
	/// </summary>
	public static string getWeaponName(int n) {
		return weaponNames[GameData.languageNum,n];
	}
	
	/// <summary>
	/// n is 0 or 1.
	/// </summary>
	public static string getHouseName(int n) {
		return houseNames[GameData.languageNum,n];
	}

	/// <summary>
	/// n selects the weapon slot (0 to 5) and m the property (0 to 3).
	/// </summary>
	public static string getWeaponProperty(int n, int m) {
		return weaponProperties[GameData.languageNum,n,m];
	}

	/// <summary>
	/// n is 0 or 1 for the house entry, m 0 to 3 for the property.
	/// </summary>
	public static string getHouseProperty(int n, int m) {
		return houseProperties[GameData.languageNum,n,m];
	}
	
	/// <summary>
	/// Takes the same indices as getWeaponProperty and returns the explanation for that label.
	/// </summary>
	public static string getWeaponDescription(int n, int m) {
		return weaponDescriptions[GameData.languageNum,n,m];
	}

	/// <summary>
	/// Uses the same indices as getHouseProperty.
	/// </summary>
	public static string getHouseDescription(int n, int m) {
		return houseDescriptions[GameData.languageNum,n,m];
	}

	/// <summary>
	/// n ranges 0 to 33.
	/// </summary>
	public static string getMenu(int n) {
		return menuStrings[GameData.languageNum,n];
	}

	/// <summary>
	/// n ranges 0 to 6.
	/// </summary>
	public static string getFacebook(int n) {
		return facebookStrings[GameData.languageNum, n];
	}

	/// <summary>
	/// n ranges 0 to 11; titles sit at even indices with their bodies at the next odd index.
	/// </summary>
	public static string getBilling(int n) {
		return billingStrings[GameData.languageNum,n];
	}

	public static string getRandWinLose(int n) {
		// GetLength(2) is 4 and the int overload of UnityEngine's Random.Range excludes its upper
		// bound, so m is 0, 1, 2 or 3, covering each of the four messages in group n.
		int m = Random.Range(0,winLoseStrings.GetLength(2));
		return getWinLose(n, m);
	}

	public static string getWinLose(int n, int m) {
		// n picks the message group (0 or 1) and m one of its four lines.
		return winLoseStrings[GameData.languageNum, n, m];
	}

	public static string getZombie(int n, int m) {
		// n selects the zombie type from 0 to 11; m 0 and 1 give the name parts, 2 the
		// description.
		return zombies[GameData.languageNum, n, m];
	}
	
	public static string getPrice(int n) {
		// n ranges 0 to 5 across the six price strings.
		return prices[GameData.languageNum, n];
	}

	public static string getHelp(int n) {
		// n ranges 0 to 6.
		return helpStrings[GameData.languageNum,n];
	}
}
