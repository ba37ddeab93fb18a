//! Top-level functions whose rule follows from their callers: locations and their precision.

/// Rounds a point to the precision of the area: exact keeps it, a neighbourhood is about 500 m,
/// a city about 5 km (tags 1, 2, 3 of LocationArea).
pub fn blur(lat: f64, lon: f64, area: i32) -> (f64, f64) {
    let step = match area {
        2 => 0.005,
        3 => 0.05,
        _ => return (lat, lon),
    };
    ((lat / step).round() * step, (lon / step).round() * step)
}
