/// <summary>
/// Item categories numbered from 1; the subtypes below are grouped by these categories.
/// </summary>
public enum ItemType {
	StarPlayer = 1,
	Accessories = 2,
	PowerUps = 3,
	Facilities = 4	
}

/// <summary>
/// Subtypes run from 1 to 17 in category blocks, ending with Transport.
/// </summary>
public enum ItemSubtype {
	Botas = 1,
	Espinilleras = 2,
	Guantes = 3,
	Pelotas = 4,
	
	JugadoresEstrella = 5,
	
	Powerup_speed = 6, // Velocidad
	Powerup_shot = 7, // Disparo
	Powerup_technique = 8, // Técnica
	Powerup_defense = 9, // Defensa
	Powerup_resistance = 10, // Resistencia
	Powerup_energy = 11, // Energía
	
	Vestuarios = 12,
	Cesped = 13,
	Estadios = 14,
	Focos = 15,
	Marcadores = 16,
	
	Transport = 17
}
